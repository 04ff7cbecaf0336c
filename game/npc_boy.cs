/*
 * NPC whose dialog moves through four states by quest flags; every state except 0 pushes the hero
 * away on close.
 */
using UnityEngine;

[System.Serializable]
public class npc_boy : DialogController {
override
	public void OnShowDialog () {
	if (!Globals.info_meatAskBoy)
		state=0;
	else if (!Globals.info_boyFound)
		state=1;
	else if (!Globals.info_meatBoyDone)
		state=2;
	else
		state=3;
}

override
	public void OnCloseDialog () {
	// Finding the boy makes the next talk start on its own.
	if (state==1) {
		Globals.info_boyFound=true;
		isAutoActivate=true;
	}
	if (state!=0) {
		Vector3 away=hero.transform.position-transform.position;
		// Moves the hero a further fifth of the offset away; a hero 5 units away ends up 6 units
		// away.
		hero.transform.Translate(away/5,Space.World);
	}
}
}
