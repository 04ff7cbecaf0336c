/*
 * Runs the herb boss dialog. It raises info_herbTalking for the length of each conversation, which
 * gaoservant3 and the shinlong boss script watch. It picks a state from the cinnamon and event
 * flags and applies the chosen effect on close.
 */
using UnityEngine;

[System.Serializable]
public class npc_herbBoss : DialogController {

	public override void OnShowDialog (){
		Globals.info_herbTalking = true;
		
		if (Globals.tool_cinnamon) state = 0;
		else if (Globals.info_herbHearGaoPass && !Globals.info_afterHearGaoPass) state = 1;
		else if (Globals.info_shinlongBossHerbalEvent && !Globals.info_afterShinlongDone) state = 2;
		else state = 3;
		
		
	}
	
	public override void OnCloseDialog (){
		Globals.info_herbTalking = false;
		if (state == 0){
			Globals.tool_cinnamon = false;
			Globals.tool_detectorPlate = true;
			// Trading the cinnamon gives the detector plate and 1500 money, then saves.
			Globals.money += 1500;
			Globals.SaveGame();
		}else if (state == 1){
			Globals.info_afterHearGaoPass = true;
		}else if(state == 2){
			Globals.info_afterShinlongDone = true;
		}
		
	}
}
