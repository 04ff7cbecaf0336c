/*
 * Inner room main dialog, visible under the same three-flag condition as the servants and never
 * auto-activated. Showing maps game_truthEvent 1, 2 and 3 to states 4, 3 and 2, and leaves the
 * state alone otherwise. On close, state 0 becomes 1, states 1 and 5 branch on the last button,
 * and states 3 and 4 fade the hero in place and set a global half a second later.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class innerRoom_main : DialogController
{
	public innerRoom_main ()
	{
	}

	public virtual void  Update ()
	{
		isAutoActivate = false;
		
		base.Update();
		
		if (Globals.info_event011 == 2 && Globals.game_soccer != 0 && Globals.game_truthEvent > 0) {
			isVisible = true;
		} else {
			isVisible = false;
		}
		
		// The flag is cleared before showDialog, so each request reopens the dialog only once.
		if (restartDialog) {
			restartDialog = false;
			showDialog();
		}
	}

	public override void  OnShowDialog ()
	{
		switch (Globals.game_truthEvent) {
			case 4:
				return;
			
			case 1:
				state = 4;
				break;
			
			case 2:
				state = 3;
				break;
			
			case 3:
				state = 2;
				break;
		}
	}

	public override void  OnCloseDialog ()
	{
		switch (state) {
			case 0:
				isAutoActivate = false;
				state = 1;
				break;
			
			case 5:
			case 1:
				// Button 1 moves to state 2 with game_truthEvent 3; any other button moves to
				// state 1 with game_truthEvent 4.
				if (lastBtn == 1) {
					state = 2;
					Globals.game_truthEvent = 3;
				} else {
					state = 1;
					Globals.game_truthEvent = 4;
				}
				
				break;
			
			case 3:
				state = 5;
				Globals.SetNewPositionFade(heroTransform.position, false);
				this.Invoke("Set_game_truthEvent_to_m1", 0.5f);
				break;
			
			case 4:
				Globals.SetNewPositionFade(heroTransform.position, false);
				this.Invoke("Set_info_event011_to_3", 0.5f);
				break;
		}
	}

	public virtual void  Set_game_truthEvent_to_m1 ()
	{
		Globals.game_truthEvent = -1;
	}

	public virtual void  Set_info_event011_to_3 ()
	{
		Globals.info_event011 = 3;
		Globals.SaveGame();
	}
}
