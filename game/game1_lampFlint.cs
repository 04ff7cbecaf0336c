/*
 * Pickup active only in region 0 and hidden at start once owned; closing its dialog grants the
 * lamp flint, hides the pickup and saves.
 */
using UnityEngine;

[System.Serializable]
public class game1_lampFlint : DialogController {

override
	public void Start () {
	base.Start();
	if (Globals.tool_lampFlint)
		SetVisible(false);
}
override
	public void Update () {
	if (Globals.playerRegion==0)
		myActive=true;
	else
		myActive=false;
	
	base.Update();
}

override
	public void OnShowDialog ()  {
	state=0;
}
override
	public void OnCloseDialog ()  {
	Globals.tool_lampFlint=true;
	SetVisible(false);
	Globals.SaveGame();
}



}
