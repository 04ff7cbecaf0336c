/*
 * Vegetable seller dialog that advances the cinnamon quest. Closing state 0 sets info_cinnamonNeed
 * and closing state 2 sets info_cinnamonDemand, each followed by a save. Interaction is limited to
 * player region 0.
 */
using UnityEngine;


[System.Serializable]

public class npc_vage_Dialog : DialogController {
	
	
	

	/// <summary>
	/// Checks run in order, so the first matching flag combination wins, and state 4 covers
	/// everything else.
	/// </summary>
	public override void OnShowDialog(){
		
		//already certain oldman passed, not find cinnamon
		if(Globals.info_gateNeedCause && !Globals.info_cinnamonNeed)
			state = 0;
		//default ?,  need funny line to post
		else if(Globals.info_cinnamonNeed && !Globals.tool_cinnamon)
				state = 1;
		else if( Globals.tool_cinnamon && !Globals.info_cinnamonDemand)
			state = 2;
		else if(Globals.tool_cinnamon && Globals.info_cinnamonDemand)
			state = 3;
		//restart after gatekeepers
		else 
			state = 4;
			
		
	}
	
	

	public override void OnCloseDialog(){
		
		switch(state){
			
		case 0:
			Globals.info_cinnamonNeed = true;
			Globals.SaveGame();
			break;
			
		case 2:
			Globals.info_cinnamonDemand = true;
			Globals.SaveGame();
			break;
		}	
		
		
		
	}
	
	public override void Update () {
		
		if(Globals.playerRegion == 0)
			myActive = true;
		else 
			myActive = false;

		base.Update();
		
		
	}
	
	
}
