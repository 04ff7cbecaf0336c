/*
 * Closing its dialog sets the watch flag and deactivates the object.
 */
using UnityEngine;

[System.Serializable]
public class tool_watch : DialogController {
	public override void OnCloseDialog () {
		Globals.tool_watch=true;
		this.gameObject.active=false;
	}
}
