/*
 * Trigger that starts hidden. When activated while info_event011 is 2, it activates the
 * NpcController on targetNpc, and isGoThrough keeps later activations from doing it again.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class door_InnerRoom : TrigController
{
	public GameObject targetNpc;

	private bool isGoThrough;

	public door_InnerRoom ()
	{
	}

	public virtual void  Start ()
	{
		SetVisible1(false);
		base.Start();
	}

	public virtual void  Update ()
	{
		base.Update();
	}

	public override void  OnActivate ()
	{
		
		if (Globals.info_event011 == 2 && !isGoThrough) {
			NpcController tc = (NpcController) targetNpc.GetComponent("NpcController");
			
			tc.activate();
			isGoThrough = true;
		}
	}
}
