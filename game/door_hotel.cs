/*
 * Trigger whose dialog state is chosen in OnShowDialog by the same tests activate uses, with the
 * close action depending on that state.
 */
using UnityEngine;

[System.Serializable]
public class door_hotel : TrigDialogController {
override
	public void activate () {
	
	if (Globals.playerRegion!=2 ) {
		showDialog();			
	}else if (Globals.info_literInformTellAboutChang && !Globals.info_literCheckPaid ){
		showDialog();			
	}
}
override
	public void OnShowDialog () {
	if (Globals.playerRegion!=2 ) {
		state=0;			
	}else if (Globals.info_literInformTellAboutChang && !Globals.info_literCheckPaid ){
		state=1;			
	}
}

override
	public void OnCloseDialog () {
    // State 0 sets region 2; state 1, reached while the info flag is set and the check is unpaid,
    // moves the hero to a fixed position.
    if (state==0) {
		Globals.playerRegion=2;

	}else if (state==1) {
		hero.transform.position=new Vector3(-16.4f,1.24f,-7.34f);
	
	}
}
}
