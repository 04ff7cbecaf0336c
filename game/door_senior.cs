/*
 * Door that hides and disables its collider once info_event011 is 3 or more, and restores both
 * below that.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class door_senior : ObjController
{
	public door_senior ()
	{
	}

	public virtual void  Update ()
	{
		if (Globals.info_event011 >= 3) {
			isVisible = false;
			collider.enabled = false;
		} else {
			collider.enabled = true;
			isVisible = true;
		}
		
		base.Update();
	}
}
