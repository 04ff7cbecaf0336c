/*
 * Finishes the puzzle once Globals.game_puzzle is set and the clay is not yet owned. While the
 * player is in region 2, it plays npcSnd once and counts down 40 updates before showing its
 * dialog. Closing grants the clay, saves, unfreezes the player, switches the camera back and
 * deactivates the object.
 */
using UnityEngine;


[System.Serializable]


public class tool_nop : DialogController {
	
	
	private int stepCounter = 40;
	
	bool once;

	public override void Start(){
	
		
		//reset to zero, not collecting
		if(Globals.game_puzzle)
		 	gameObject.active = false;
			
		base.Start();
	
	
	}
	
	
	public override void  Update(){
		
		
		
		if(Globals.playerRegion == 2)
			myActive = true;
		else 
			myActive = false;
		
		
		base.Update();
		
		
		
		if(myActive){
		
			if(Globals.game_puzzle && !Globals.tool_clay)
			{
				Globals.noSave = false;
				
				//sound
				if(!once)
				{
					
				if(Globals.soundSW && npcSnd && audio)
				 	{
						
						once = true;
				 		audio.PlayOneShot(npcSnd);
					}
				}
				
				stepCounter--;
				Globals.DBG("nop update dlg");
				// The exact-zero test fires once, because later updates push the counter below
				// zero.
				if(stepCounter == 0)
						showDialog();
			}
			
		}
		
		
	}
	
	
	
	public override void OnShowDialog(){
		state = 0;
	}
	
	
	public override void OnCloseDialog(){
		
		
		Globals.tool_clay = true;
		Globals.game_puzzle_show = false;
		Globals.SaveGame();
		Globals.freezeTheOne = false;
		
		//reset camera
		Globals.switchCam(camera, false);
		//reset 
		gameObject.SetActiveRecursively(false);
	}
	
}
