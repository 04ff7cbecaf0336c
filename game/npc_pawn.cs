/*
 * Runs the pawnshop dialog. The player pawns one shirt or pair of pants for 500. After any pawn,
 * the player may buy the object sold here for 2500, which grants tool_mapStone and tool_pearl1.
 * Choices are chained through restartDialog. Result states above 1 are kept by OnShowDialog and
 * reset to 0 when they close.
 */
using UnityEngine;

[System.Serializable]
public class npc_pawn : DialogController {

	public override void Update (){
		
		base.Update();
		
		if (restartDialog){
			restartDialog = false;
			showDialog();
		}
	}
	
	public override void OnShowDialog (){
		if (state > 1) return;
		if (Globals.tool_shirts > 0 || Globals.tool_pants > 0){
			state = 1;
		}else if (!Globals.info_pawnObjectSold){
			state = 1;
		}else state = 0;
	}
	
	public override void OnCloseDialog (){
		if (state == 1){
			if (lastBtn == 0){
				if (Globals.tool_shirts > 0 || Globals.tool_pants > 0){
					state = 6; 
				}else{
					state = 7;
				} 
			}else if (Globals.info_pawnTransacted && !Globals.info_pawnObjectSold){
				state = 3;
			}else state = 2;
			
			restartDialog = true;
		}else if(state == 3){
			//yes
			if (lastBtn == 0){
				if (Globals.money < 2500) {
					//money not enough
					state = 8;	
				}else{
					Globals.money -= 2500;
					Globals.tool_mapStone = true;
                	Globals.tool_pearl1 = true;
					state = 5;
					Globals.info_pawnObjectSold = true;
					Globals.info_pawnTransacted = true;
					Globals.SaveGame();
				}
			}else{
				state = 4; //no way
			}
			
			restartDialog = true;
		}else if(state == 6){
			//pawn cloth
			if (lastBtn == 0){
				
				Globals.info_pawnTransacted = true;
				
				// Shirts are pawned before pants, one item per deal.
				if (Globals.tool_shirts > 0) Globals.tool_shirts--;
				else if (Globals.tool_pants > 0) Globals.tool_pants--;				
				Globals.money += 500;
				
				state = 5;
			}else{
				state = 4;  //do nothing
			}
			restartDialog = true;
		}else state = 0;
	}
	
}
