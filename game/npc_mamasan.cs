/*
 * Runs the mamasan dialog about getting out to Lee. A first visit without Lee's comb gives an
 * intro. Later visits in dress 2 offer a teleport that costs price_leeOut, or is free when the
 * comb is held. Purchase outcomes 6 and 7 are chained with restartDialog and then reset to 0.
 */
using UnityEngine;

[System.Serializable]
public class npc_mamasan : DialogController {

	private bool first;
	private bool lastGiveup;
	
	public npc_mamasan() {
		first = true;
	}
	
	public override void Start (){
		base.Start();
		
		// If the comb is already owned, the first-visit intro is skipped after a reload.
		if (Globals.tool_leeComb) first = false;
		
	}
	
	public override void Update (){
		
		base.Update();
		
		if (restartDialog){
			restartDialog = false;
			showDialog();
		}
		
	}
	
	public override void OnShowDialog (){
		// States 6 and 7 are outcomes set by the close handler and are kept for the restarted
		// dialog.
		if (state == 6 || state == 7) return;
		
		if (!Globals.info_leeWhere) state = 0;
		else if (first && !Globals.tool_leeComb){
			if (Globals.dress == 2) state = 4 ;
			else state = 1 ;
		} else{
			if (Globals.dress == 2){
				if (Globals.tool_leeComb) {
					if (Globals.tool_goldPearl || Globals.info_goldPearlGiven) state = 9;
					else state = 3;
				} else {
					if (lastGiveup) state = 8;
					else state = 5; 
				}
			}
			else state = 2 ;
			}
	}
	
	public override void OnCloseDialog (){
		if (state == 3){
			Globals.SetNewPosition1Fade(new Vector3(89.23043f,1.62f,-16.76191f),-90,false);
		}else if (state == 1){
			first = false;
		}else if (state == 4 || state == 5 || state == 8){
			// Button 0 with too little money, or any other button, gives state 6 and sets
			// lastGiveup, which turns later offers into state 8.
			if (lastBtn == 0){
				if (Globals.money < Globals.price_leeOut) {
					state = 6;
					lastGiveup = true;
				}else{
					state = 7;
				}
			}else{
				lastGiveup = true;
				state = 6;
			}
			restartDialog = true;
			
		}else if (state == 7){
			Globals.money -=Globals.price_leeOut;
			state = 0;
            Globals.SetNewPosition1Fade(new Vector3(89.23043f,1.62f,-16.76191f),-90,false);
			
		}else if (state ==6){
			state = 0;
		}
		
	}
	
	
	
}
