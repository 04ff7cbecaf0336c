/*
 * Dialog character shown once info_event011 reaches 2 that starts the soccer game. It is ignored
 * while game_soccerOn is set, and its state comes from game_soccer and game_truthEvent.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class outer_gaoservant2 : DialogController
{
	public GameObject goal;

	public outer_gaoservant2 ()
	{
	}

	public virtual void  Update ()
	{
		if (Globals.info_event011 < 2) {
			isVisible = false;
		} else {
			isVisible = true;
		}
		
		base.Update();
	}

	public override void  activate ()
	{
		if (Globals.game_soccerOn) {
			return;
		}
		
		base.activate();
	}

	public override void  OnShowDialog ()
	{
		// For example, info_event011 2, game_soccer 1 and game_truthEvent 0 give state 3, which
		// closes with no effect.
		if (Globals.info_event011 == 2) {
			if (Globals.game_soccer == 1) {
				if (Globals.game_truthEvent == 0) {
					state = 3;
				} else {
					state = 0;
				}
			} else if (Globals.game_soccer == 0) {
				state = 1;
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
				// pass;
				break;
			
			case 1:
			case 2:
				// Blocks saving, marks the game as on and played, and activates goal so its camera
				// can take over the view.
				Globals.info_soccerPlayed = true;
				Globals.noSave = true;
				Globals.game_soccerOn = true;
				goal.active = true;
				Globals.switchCam(goal.camera, true);
				break;
			
			case 3:
				break;
		}
	}
}
