/*
 * Trigger that shows its dialog at most once when clothes are needed and the liter is not owned,
 * and resets the ship on every activation.
 */
using UnityEngine;

[System.Serializable]
public class door_dockLawn :  TrigDialogController {

bool once=false;

GameObject myShip;
override

public void Start () {
		base.Start();
		// Owning the liter or any shirt or pants at start counts as already shown, so the dialog
		// stays suppressed.
		if (Globals.tool_liter || Globals.tool_shirts>0 ||Globals.tool_pants>0 ) 
			once=true;
			myShip=GameObject.Find("npc_ship");
}
	
override
public void activate () {	
	
	Globals.DBG("11");
	
		if (Globals.info_clothNeed && !Globals.tool_liter && !once)
			showDialog();
			
	if (myShip)		
		myShip.SendMessage("ResetShip",0);
	// Region 1 is forced back to 0 whenever this trigger activates.
	if (Globals.playerRegion==1){
		Globals.playerRegion=0;
		Globals.DBG("playerRegion error="+Globals.playerRegion);
	}
}

	override
public void OnCloseDialog () {
			once=true;
	}
}
