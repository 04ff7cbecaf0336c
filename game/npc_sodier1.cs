using UnityEngine;

[System.Serializable]
public class npc_sodier1 : DialogController {
	
	public override void OnShowDialog (){
		
		if(Globals.tool_watch){
			//for test bring watch and ppl back to let him check the state
			state = 0; 
		}else state = 1;
	}
	
	public override void OnCloseDialog (){
		if (state == 0){
			Globals.tool_watch = false;
			Globals.tool_pass = false;
		}
		// The player is sent back to a fixed spot and the game is saved on every close.
		hero.transform.position = new Vector3(14,1.6f,0.3843f);
        Globals.SaveGame();        
	}
	
	
}
