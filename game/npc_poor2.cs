/*
 * Runs a beggar who sells one tip per 300 money. State 1 tells about the box, state 2 about the
 * paper location, and state 3 is a generic reply. State 4 follows a refusal or too little money.
 */
using UnityEngine;

[System.Serializable]
public class npc_poor2 : DialogController {

	public override void Update (){
		
		base.Update();
		
		if (restartDialog){
			restartDialog = false;
			showDialog();
		}
		
	}

	public override void OnCloseDialog (){
		if (state == 0){
			if (lastBtn ==0 && Globals.money >=300){
				Globals.money -= 300;
				if (Globals.tool_mark && !Globals.info_poorInformBox){
					state = 1;
				}else if (Globals.tool_letter && Globals.info_poorInformBox && !Globals.info_poorTellPaperLoc){
					state = 2;
				}else{
					state = 3;
				}
			}else{
			    state = 4;
			}
			restartDialog = true;
		} else{
			if (state == 1){
				
				Globals.info_poorInformBox = true;
				Globals.SaveGame();
				
			}else if (state == 2){
				
				Globals.info_poorTellPaperLoc = true;
				Globals.SaveGame();
				
			}
			// Every reply state returns to 0, so the offer repeats.
			state = 0;
		}
	}

}
