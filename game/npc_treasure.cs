/*
 * Runs the treasure dialog. State 2 applies when tool_coral4, tool_bangleComplete and tool_pearl3
 * are all held. Otherwise the state is 0 on the first talk and 1 afterwards. Closing state 0 or 1
 * turns game_treasureOn on.
 */
using UnityEngine;

[System.Serializable]
public class npc_treasure : DialogController {

	private bool first;
	
	public npc_treasure(){
		first = true;
	}
	
	public override void OnShowDialog (){
		if (Globals.tool_coral4 && Globals.tool_bangleComplete && Globals.tool_pearl3){
			state = 2;
		}else if (first){
			state = 0;
		}else state = 1;
	}
	
	public override void OnCloseDialog (){
			
			if (state == 0){
				first = false;
			}
			
			if (state != 2) Globals.game_treasureOn = true;
	}
	
}
