/*
 * Dialog character visible only when info_event011 is 2, game_soccer is nonzero and
 * game_truthEvent is positive, and ignored while game_truthEvent is 1 or 2. Its state follows
 * game_truthEvent unless info_event012 forces state 2. Closing state 1 with button 0 sets
 * game_truthEvent to 2, and closing state 2 sets info_event013.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class innerRoom_gaoservant1 : DialogController
{
	public innerRoom_gaoservant1 ()
	{
	}

	public virtual void  Update ()
	{
		// Visibility is set after the base update, every frame.
		base.Update();
		
		if (Globals.info_event011 == 2 && Globals.game_soccer != 0 && Globals.game_truthEvent > 0) {
			isVisible = true;
		} else {
			isVisible = false;
		}
	}

	public override void  activate ()
	{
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
		
		if (Globals.info_event012) {
			state = 2;
		}
	}

	public override void  OnCloseDialog ()
	{
		switch (state) {
			case 1:
				if (lastBtn == 0) {
					Globals.game_truthEvent = 2;
				}
				break;
			
			case 2:
				Globals.info_event013 = true;
				break;
		}
	}

	public override void  OnClickButton (int buttonId)
	{
		if (buttonId == 0) {
			// pass
		}
	}
}
