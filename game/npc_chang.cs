/*
 * An NPC whose dialog state is picked from tool_map and game_compare. Closing state 0 starts
 * game11 and freezes the player. Closing state 1 grants the map and saves.
 */
using UnityEngine;

[System.Serializable]
public class npc_chang : DialogController {
	
	public GameObject game11;
	
	
	public override void  activate ()
	{
		// No dialog while game11 is running.
		if(game11.active)
			return;
		base.activate();
	}
	
	public override void OnShowDialog ()
	{
		if(Globals.tool_map){
			state = 3;
			return;
		}else if(Globals.game_compare == 0){
			state = 0;
		}else if(Globals.game_compare == 1){
			state = 1;
		}else{
			state = 2;
		}
	}
	
	public override void OnCloseDialog ()
	{
		switch(state){
		case 0:
			Globals.game_compare = 3;
			game11.active = true;
			Globals.noSave = true;
			Globals.freezeTheOne = true;
			break;
		case 1:
			Globals.tool_map = true;
			Globals.SaveGame();
			break;
		case 2:
			break;
		}
	}
}
