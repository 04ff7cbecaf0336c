/*
 * Gives state 1 once Lee has been met. Before that, each talk gives state 0, sets info_leeWhere
 * and saves.
 */
using UnityEngine;

[System.Serializable]
public class npc_liter3 : DialogController {

	public override void OnShowDialog (){
		
		if (Globals.info_meetLee1st){
			state = 1;
		}else{
			state = 0;
			Globals.info_leeWhere = true;
			Globals.SaveGame();
		}
	}
}
