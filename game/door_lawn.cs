/*
 * One-time trigger: closing its dialog marks the corpse as found and saves, and the object is then
 * destroyed now and in every later Awake.
 */
using UnityEngine;

[System.Serializable]
public class door_lawn : TrigDialogController {
virtual
	public void Awake () {

		if (Globals.info_corpseFound)
			Destroy(gameObject);
}


override
	public void activate () {
	
	if (!Globals.info_corpseFound ) {
		state=0;
		showDialog();		
	}
}
override
	public void OnCloseDialog () {
    if (state==0) {
		Globals.info_corpseFound=true;
		Globals.SaveGame();
		Destroy(gameObject);		
	}
}
}
