/*
 * Before the corpse is checked, the painter turns to a 50-degree yaw and shows state 0, whose
 * close sets the flag and saves. Closing state 1 deactivates the painter.
 */
using UnityEngine;


[System.Serializable]

public class npc_painter4_Dialog : DialogController {

	
	public override void OnShowDialog(){
		
		if(!Globals.info_corpseChecked)
		{
			transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 50, transform.localEulerAngles.z);
			   state = 0;
		}
		else if(Globals.info_drawingUnderCorpse)
			 state = 1;
			
		
	
	}
	
	
	
	public override void OnCloseDialog(){
		
		if(state == 0)
		{
			Globals.info_corpseChecked = true;
			Globals.SaveGame();
		}
		else if(state == 1)
			gameObject.active = false;

	}
	
	
	

}
