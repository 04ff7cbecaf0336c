/*
 * Character destroyed at start once info_event011 is 1 or more. Closing state 0 sets that flag,
 * starts the walk animation and movement, sets freezeTheOne and disables auto activation. Reaching
 * waypoint 0 clears freezeTheOne and destroys the character, and every close saves the game.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class npc_gaofu : DialogController
{
	public npc_gaofu ()
	{
	}

	public virtual void  Start ()
	{
		base.Start();
		
		if (Globals.info_event011 >= 1) {
			Destroy(this.gameObject);
		}
	}

	public override void  OnReachWayPoint (int ptn)
	{
		if (ptn == 0) {
			Globals.freezeTheOne = false;
			Destroy(this.gameObject);
		}
	}

	public override void  OnCloseDialog ()
	{
		switch (state) {
			case 0:
				Globals.info_event011 = 1;
				animation.CrossFade("gaofu_walk");
				isAutoActivate = false;
				isMoving = true;
				Globals.freezeTheOne = true;
				break;
		}
		
		Globals.SaveGame();
	}
}
