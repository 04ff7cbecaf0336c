/*
 * Dialog object that shows only while Globals.info_event013 is false. Closing its dialog sets
 * info_event012 and moves the hero to the outside transform.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class bookRoom_gaochiu : DialogController
{
	public Transform outside;

	public bookRoom_gaochiu ()
	{
	}

	public virtual void  Update ()
	{
		isVisible = !Globals.info_event013;
		base.Update();
	}

	public override void  OnActivate ()
	{
		// empty
	}

	public override void  OnShowDialog ()
	{
		// empty
	}

	public override void  OnCloseDialog ()
	{
		// Without outside assigned, only a debug message is logged, and neither the flag nor the
		// position changes.
		if (this.outside == null) {
			Globals.DBG(RuntimeServices.op_Addition(this.name, ".outside:Transform is not set"));
		} else {
			Globals.info_event012 = true;
			Globals.SetNewPosition(this.outside.position);
		}
	}
}
