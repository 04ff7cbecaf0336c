/*
 * Closing its dialog sets the detector flag and deactivates the object.
 */
using UnityEngine;

[System.Serializable]
public class tool_detector : DialogController {
	public override void OnCloseDialog () {
		Globals.tool_detector=true;
		this.gameObject.active=false;
	}
}
