/*
 * Servant visible only when info_event011 is 2, game_soccer is nonzero and game_truthEvent is
 * positive; at truth event 3, button 0 in its dialog sets that event to 1.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class innerRoom_gaoservant3 : DialogController
{
	public innerRoom_gaoservant3 ()
	{
	}

	public virtual void  Update ()
	{
		base.Update();
		
		if (Globals.info_event011 == 2 && Globals.game_soccer != 0 && Globals.game_truthEvent > 0) {
			isVisible = true;
		} else {
			isVisible = false;
		}
	}

	public override void  activate ()
	{
		// After button 0 sets the event to 1, this early return blocks further talk.
		if (Globals.game_truthEvent == 2 || Globals.game_truthEvent == 1) {
			return;
		}
		
		base.activate();
	}

	public override void  OnShowDialog ()
	{
		if (Globals.game_truthEvent == 3) {
			state = 1;
		} else {
			state = 0;
		}
	}

	public override void  OnCloseDialog ()
	{
		switch (state) {
			case 1:
				// Unlike the other servants, button 0 here sets game_truthEvent to 1, not 2.
				if (lastBtn == 0) {
					Globals.game_truthEvent = 1;
				}
				break;
		}
	}
}
