/*
 * Dialog character whose state is chosen on showing from game_truthEvent, game_soccer,
 * game_magic_stone and its own again flag. Closing then updates global flags for that state.
 * Several branches fade the hero in place and set game_truthEvent to 4 half a second later, which
 * makes Update hide the character.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class eastRoomC_gaoFu : DialogController
{
	/// <summary>
	/// Set after first-time dialogs, so the next showing picks the repeat state (8, 5 or 6 instead
	/// of 0, 1 or 3). Cases 2 and 9 clear it.
	/// </summary>
	private bool again;

	public eastRoomC_gaoFu ()
	{
	}

	public virtual void  Update ()
	{
		if (Globals.game_truthEvent == 4 || Globals.game_truthEvent == 3) {
			isVisible = false;
		} else {
			isVisible = true;
		}
		
		isAutoActivate = false;
		base.Update();
	}

	public override void  OnShowDialog ()
	{
		switch (Globals.game_truthEvent) {
			case 0:
				if (Globals.game_soccer != 1) {
					if (!again) {
						state = 0;
					} else {
						state = 8;
					}
				} else {
					state = 9;
				}
				break;
			
			case 1:
				state = 2;
				break;
			
			case -1:
			case 2:
				if (!again) {
					state = 1;
				} else {
					state = 5;
				}
				break;
		}
		
		// Runs after the switch, so stone stage 1 overrides any state chosen there, and
		// info_event010 overrides again with state 4.
		if (Globals.game_magic_stone == 1) {
			if (!again) {
				state = 3;
			} else {
				state = 6;
			}
			
			if (Globals.info_event010) {
				state = 4;
			}
		}
	}

	public override void  OnCloseDialog ()
	{
		switch (state) {
			case 0:
				again = true;
				Globals.info_event011 = 2;
				break;
			
			case 1:
				again = true;
				Globals.SetNewPositionFade(heroTransform.position, false);
				Globals.SetNewPositionFade(heroTransform.position, false);
				// Invoke finds the method by this exact name string.
				this.Invoke("Set_game_truthEvent_to_4", 0.5f);
				break;
			
			case 6:
				Globals.info_event014 = true;
				again = true;
				break;
			
			case 2:
				again = false;
				break;
			
			case 3:
				Globals.info_event014 = true;
				again = true;
				break;
			
			case 5:
				Globals.SetNewPositionFade(heroTransform.position, false);
				this.Invoke("Set_game_truthEvent_to_4", 0.5f);
				break;
			
			case 4:
				Globals.tool_bangleComplete = false;
				Globals.SaveGame();
				Globals.SwitchScene(Globals.s_Dungeon, new Vector3(- 7.6f,4,- 10.8f));
				break;
			
			case 9:
				Globals.SetNewPositionFade(heroTransform.position, false);
				again = false;
				this.Invoke("Set_game_truthEvent_to_4", 0.5f);
				break;
		}
	}

	public virtual void  Set_game_truthEvent_to_4 ()
	{
		Globals.game_truthEvent = 4;
	}
}
