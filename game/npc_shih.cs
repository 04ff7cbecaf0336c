/*
 * Runs Lee's dialog, chosen by a ladder of progress flags from the first meeting up to handing
 * over the gold pearl. The pearl needs tool_coral4, tool_bangleComplete, tool_china and
 * tool_mapStone together. Closing grants the first-meeting comb, the chang and room-password info,
 * or the pearl. Every close moves the player to one fixed position facing angle 0.
 */
using UnityEngine;

[System.Serializable]
public class npc_shih : DialogController {

	public override void OnShowDialog (){
		if (!Globals.info_meetLee1st){
			state = 0; 
		}else if (!Globals.info_changHomeAdr){
			state = 1; 
		}else if(!Globals.info_shinLongStory){
			// State 4 is also the reply when the gold-pearl condition is not yet met.
			if (Globals.info_gaoservantLoverWantMoreFromLee){
				state = 4;
			}else{
				state = 2; 
			}	
		}else if (!Globals.info_leeRoomPasswd){
			state = 3; 
		}else if (Globals.info_gaoservantLoverWantMoreFromLee){
			if (Globals.tool_coral4 && Globals.tool_bangleComplete && Globals.tool_china && Globals.tool_mapStone) {
				state = 6; 
			} else state = 4; 
		}else state = 5;
	}
	
	public override void OnCloseDialog (){
		if (state == 0){
			Globals.info_meetLee1st = true; 
			Globals.tool_leeComb = true;
			Globals.SaveGame();
		}else if (state == 1 ){
			
		}else if (state == 2){
			Globals.info_changInGao = true;
		}else if (state == 3){
			Globals.info_leeRoomPasswd = true;
		}else if (state == 4 || state == 5) {//nothing
			
		}else if (state == 6){
		  Globals.tool_goldPearl = true;
		  Globals.SaveGame();
		}
		
		Globals.SetNewPosition1Fade(new Vector3(68.27972f,1.590293f,-15.90389f),0,false);
	}
	
}
