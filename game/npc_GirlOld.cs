/*
 * NPC visible only from hour 8 to 16 inclusive, whose dialog state resets after each close.
 */
using UnityEngine;

[System.Serializable]
public class npc_GirlOld : DialogController {
override
	public void Update () {
	base.Update();
	if (Globals.cHour < 8 || Globals.cHour >= 17)
		SetVisible(false);
	else
		SetVisible(true);
}

override
	public void OnCloseDialog () {
	// Integer Random.Range excludes its upper bound, so this always yields 0.
	state=Random.Range(0,1);
}
}
