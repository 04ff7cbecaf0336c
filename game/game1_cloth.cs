/*
 * Loose cloth item active only in region 1 and visible only while clothes are needed; closing its
 * dialog adds a shirt for type 0 or pants otherwise, then deactivates it.
 */
using UnityEngine;

[System.Serializable]
public class game1_cloth : DialogController {
public int clothType;


override
	public void OnShowDialog ()  {
	// The dialog state equals clothType.
	state=clothType;
}
override
	public void Update () {
		if (Globals.playerRegion==1)
			myActive=true;
		else
			myActive=false;
	SetVisible(Globals.info_clothNeed);
	
	base.Update();
}

override
	public void OnCloseDialog ()  {
	if (clothType==0)
		Globals.tool_shirts++;
	else
		Globals.tool_pants++;
	SetVisible(false);
	this.gameObject.active=false;
}
}
