/*
 * Closing its dialog sets the sundial flag and deactivates the object.
 */
using UnityEngine;

[System.Serializable]
public class tool_sundial : DialogController {
	public override void OnCloseDialog () {
		Globals.tool_sundial=true;
		this.gameObject.active=false;
	}
}
