/*
 * Shown only once the watch, the detector and the sundial are all owned; closing its dialog sets
 * the ship flag and switches to the s_CityOut scene.
 */
using UnityEngine;

[System.Serializable]
public class tool_ship : DialogController {
	public override void Update () {
		if (Globals.tool_watch && Globals.tool_detector && Globals.tool_sundial)
			SetVisible(true);
		else
			SetVisible(false);
		
		base.Update();
	}
	public override void OnCloseDialog () {
		Globals.tool_ship=true;
		Globals.SwitchScene2(Globals.s_CityOut);
	}
}
