/*
 * Door that hides and disables its collider once info_event011 is 2 or more, and restores both
 * below that.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class door_junior : ObjController
{
	public door_junior ()
	{
	}

	public virtual void  Update ()
	{
		if (Globals.info_event011 >= 2) {
			isVisible = false;
			collider.enabled = false;
		} else {
			collider.enabled = true;
			isVisible = true;
		}
		
		base.Update();
	}
}
