/*
 * Maid whose crying or idle animation follows game_flower, and whose dialog state comes from
 * event, garden and flower progress on activation. Closing state 0 starts the flower search, state
 * 1 ends it and saves, and state 5 moves the hero into the east room.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class garden_maid : DialogController
{
	public Transform eastRoomInside;

	private bool isCrying;

	public garden_maid ()
	{
	}

	public virtual void  Update ()
	{
		// isCrying makes each animation start only when the state changes, not on every frame.
		if (Globals.game_flower != 1 && !isCrying) {
			isCrying = true;
			animation.Play("maid_cry");
		} else if (Globals.game_flower == 1 && isCrying) {
			isCrying = false;
			animation.Play("maid_idle");
		}
		
		base.Update();
	}

	public override void  OnActivate ()
	{
		if (Globals.info_event011 >= 2) {
			state = 3;
		} else if (Globals.game_garden == 1) {
			state = 5;
		} else if (Globals.game_garden == 3) {
			state = 4;
		} else if (Globals.game_flower == 3) {
			// For example, with game_flower 3 and count_flower 5, state 1 is chosen.
			if (Globals.count_flower >= 5) {
				state = 1;
				animation.Play("maid_idle");
			} else {
				state = 2;
			}
		} else {
			state = 0;
		}
	}

	public override void  OnCloseDialog ()
	{
		switch (state) {
			case 0:
				Globals.game_flower = 3;
				break;
			
			case 1:
				Globals.game_flower = 1;
				Globals.game_garden = 3;
				Globals.SaveGame();
				break;
			
			case 2:
			case 3:
			case 4:
				// pass;
				break;
			
			case 5:
				// Without eastRoomInside, a fixed position is used after logging, so the move
				// still happens.
				if (this.eastRoomInside == null) {
					Globals.DBG(RuntimeServices.op_Addition(this.name, ".eastRoomInside:Transform is not set"));
					Globals.SetNewPosition1Fade(new Vector3(- 26, 0.7f,- 1.8f), - 45, false);
				} else {
					Globals.SetNewPosition1Fade(this.eastRoomInside.position, - 45, false);
				}
				break;
		}
	}
}
