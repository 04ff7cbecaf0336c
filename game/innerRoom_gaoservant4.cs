/*
 * Dialog character visible when info_event011 is 2 and game_truthEvent is positive, and ignored
 * while game_truthEvent is 1 or 2. Its state follows game_truthEvent, with info_event014 forcing
 * state 2 and otherwise info_event010 forcing state 3. Closing state 1 with button 0 sets
 * game_truthEvent to 2, and closing state 2 sets info_event010.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class innerRoom_gaoservant4 : DialogController
{
	public innerRoom_gaoservant4 ()
	{
	}

	public virtual void  Update ()
	{
		base.Update();
		
		if (Globals.info_event011 == 2 && Globals.game_truthEvent > 0) {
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
		
		if (Globals.info_event014) {
			state = 2;
		} else if (Globals.info_event010) {
			state = 3;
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
				Globals.info_event010 = true;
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
