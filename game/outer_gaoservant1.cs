/*
 * Dialog character hidden while info_event011 is 2. Its state is 1 once info_event012 is set,
 * otherwise 0. Closing state 1 sets info_event013, while state 0 and button clicks change nothing.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class outer_gaoservant1 : DialogController
{
	public Transform shortCut;

	public outer_gaoservant1 ()
	{
	}

	public virtual void  Update ()
	{
		if (Globals.info_event011 == 2) {
			isVisible = false;
		} else {
			isVisible = true;
		}
		
		base.Update();
	}

	public override void  OnShowDialog ()
	{
		if (Globals.info_event012) {
			state = 1;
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
