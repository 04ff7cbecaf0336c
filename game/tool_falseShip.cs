/*
 * Shown only once the watch, the detector and the sundial are all owned.
 */
using UnityEngine;

[System.Serializable]
public class tool_falseShip : DialogController {
	public override void Update () {
		if (Globals.tool_watch && Globals.tool_detector && Globals.tool_sundial)
			SetVisible(true);
		else
			SetVisible(false);
		base.Update();
	}
}
