/*
 * A gatekeeper NPC that appears once the coral is solved and clay is held. It asks a yes/no
 * question, and OnClickButton stores the answer. OnShowDialog turns that answer into pass state 3
 * or fail state 2.
 */
using UnityEngine;

[System.Serializable]
public class npc_dungeon_gaochiu : DialogController {
		
	public Transform mazePos;
	
	public override void  Update (){
		if(state == 0){
			if(Globals.game_coral == 1 && Globals.tool_clay){
				if(Globals.info_gaoPassFailed)
					state = 8;
				else
					state = 1;
				isVisible = true;
			}else{
				isVisible = false;
			}
		}
		base.Update();
	}
	
	public override void OnShowDialog (){
		if(Globals.info_gaochiuAnswer == 1){
			state = 3;
			return;
		}else if(Globals.info_gaochiuAnswer == 2){
			state = 2;
		}
	}
	
	public override void OnCloseDialog (){
		switch(state){
		case 1:
			// Closing the question changes nothing here; the stored answer is read on the next
			// OnShowDialog.
			return;
		case 3:// pass
			Globals.info_gaochiuAnswer = 0;
			state = 5;
			break;
		case 5:
			Globals.tool_clay = false;
			state = 6;
			break;
		// The pass chain runs 3, 5, 6. Closing 6 sets info_event003, hides the NPC and saves.
		case 6:
			Globals.info_event003 = true;
			isAutoActivate = false;
			Globals.SetNewPositionFade(heroTransform.position, false);
			isVisible = false;
			Globals.SaveGame();
			break;
		case 2: // fail
		case 4:
		// A fail sends the hero back to mazePos, and the next attempt opens in state 8.
		case 7: // fail again
			state = 0;
			Globals.info_gaoPassFailed = true;
			Globals.SetNewPositionFade(mazePos.position, true);
			Globals.info_gaochiuAnswer = 0;
			break;
		}
	}
	
	public override void OnClickButton (int buttonId){
		if(state == 1 || state == 8)
			if(buttonId == 0) // true
				Globals.info_gaochiuAnswer = 1;
			else
				Globals.info_gaochiuAnswer = 2;
	}
}
