/*
 * Runs the hotel clerk, who sells tool_wine for 70 once the player has tool_hintPaper. Purchase
 * results 2 to 4 are shown through restartDialog and then reset to 0.
 */
using UnityEngine;

[System.Serializable]
public class npc_hotel2 : DialogController {

	public override void Update (){
		
		base.Update();
		
		if (restartDialog){
			restartDialog = false;
			showDialog();
		}
	}
	
	public override void OnShowDialog (){
		// Result states are kept, so the restarted dialog shows the outcome of the purchase
		// choice.
		if (state >= 2 && state <= 4) return;
		if (!Globals.tool_hintPaper){
			state = 0;
		}else if (!Globals.info_shinLongStory && !Globals.tool_wine){
			state = 1;
		}else if (Globals.tool_wine || Globals.info_shinLongStory){
			state = 5;
		}else  state = 6;
	}

	public override void OnCloseDialog ()
	{
		switch (state){
			case 1:
				if (lastBtn == 0){
					if (Globals.money >= 70){
						Globals.money -=70;
						state = 2;
						Globals.tool_wine = true;
						Globals.SaveGame();
					}else{
						state = 3;
					}
				}else{
					state = 4;
				}
				restartDialog = true;
				break;
			
			case 2:
			case 3:
			case 4:
				state = 0;
				break;
		}
	}
	
}
