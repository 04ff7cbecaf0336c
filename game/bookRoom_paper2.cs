/*
 * Paper item that shows only while Globals.tool_paper2 is false; closing its dialog sets that
 * flag.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class bookRoom_paper2 : ObjDialogController
{
	public bookRoom_paper2 ()
	{
	}

	public virtual void  Update ()
	{
		if (Globals.tool_paper2) {
			isVisible = false;
		} else {
			isVisible = true;
		}
		
		base.Update();
	}

	public override void  OnCloseDialog ()
	{
		Globals.tool_paper2 = true;
	}
}
