/*
 * From region 2 it resets the region to 0 without a dialog; elsewhere it shows a dialog when money
 * is below 100, and closing that dialog moves the hero to a fixed position.
 */
using UnityEngine;

[System.Serializable]
public class door_hotelOuter : TrigDialogController {
override
	public void activate () {
	
	if (Globals.playerRegion!=2 ) {
		// Example: money 99 shows the dialog, while money 100 makes activate do nothing.
		if (Globals.money < 100)
			showDialog();		
	}else {
		Globals.playerRegion=0;		
	}
}
override
	public void OnShowDialog () {
	if (Globals.playerRegion!=2 ) {
		if (Globals.money < 100)
			state=0;		
	}else {
		state=1;		
	}
}

override
	public void OnCloseDialog () {
    if (state==0) {
		hero.transform.position=new Vector3(-16.76098f,1.24f,-4.648014f);		
	}else 
			Globals.playerRegion=0;		
}
}
