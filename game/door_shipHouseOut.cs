/*
 * Trigger used from region 1: it turns off the ship camera and returns to region 0, and while the
 * pepper quest is pending it shows a dialog whose state depends on owning the pepper.
 */
using UnityEngine;

[System.Serializable]
public class door_shipHouseOut : TrigDialogController {

public GameObject shipCam;

override
	public void Update () {
	base.Update();
	// Reopening is deferred to the next Update after OnCloseDialog sets restartDialog.
	if (restartDialog){
		restartDialog=false;
		showDialog();
	}
}
override
	public void activate () {
	RealtimeSunlight.initOK=false;
	if (Globals.playerRegion==1 ) {
		shipCam.active=false;
		
		Globals.playerRegion=0;	
		if (Globals.info_dockPepper && !Globals.info_hamGet && Globals.info_meatNeedPepper){
			if (!Globals.tool_pepper)
				state=0;
			else
				state=1;
				
			base.activate();
		}
	}
}
override
	public void OnCloseDialog () {
	if (state==0) {
		// In state 0, any button except index 0 reopens the dialog in state 2; states 1 and 2 move
		// the hero to a fixed position and save if the pepper is owned.
		if (lastBtn != 0) {
			state=2;
			restartDialog=true;
		}	
	}else {
	hero.transform.position=new Vector3(-80.9f,1.239257f,19.5f);		
		if (Globals.tool_pepper)
			Globals.SaveGame();
	}
	
}
	
}
