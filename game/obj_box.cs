/*
 * A box that plays its open animation on the first activation and marks that in isFound.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class obj_box : ObjController
{
	public bool isFound;

	public obj_box ()
	{
	}

	public virtual void  Update ()
	{
		base.Update();
	}

	public override void  OnActivate ()
	{
		// The box opens only once.
		if (!isFound) {
			isFound = true;
			animation.Play("open");
		}
	}
}
