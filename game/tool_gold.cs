/*
 * Gold item that lowers Globals.minGoldDist to its distance from the hero each frame. It activates
 * only while tool_detector and detectorOn are both set, and closing its dialog adds 1000 money and
 * deactivates it.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class tool_gold : ObjDialogController
{
	public tool_gold ()
	{
	}

	public virtual void  Update ()
	{
		base.Update();
		
		if (!(this.distanceFromHero >= Globals.minGoldDist)) {
			Globals.minGoldDist = this.distanceFromHero;
		}
	}

	public override void  activate ()
	{
		if (Globals.tool_detector && Globals.detectorOn) {
			base.activate();
		}
	}

	public override void  OnCloseDialog ()
	{
		Globals.money += 1000;
		this.gameObject.active = false;
	}
}
