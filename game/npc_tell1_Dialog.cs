using UnityEngine;


[System.Serializable]

public class npc_tell1_Dialog : DialogController {


	public GameObject old, girl, liter1, liter2;//printing press stuff


	
	public override void OnShowDialog(){
		
		
		//haven't meet liter
		if(!Globals.info_cafeLiterGuest)
			state = 1;
		//meet liter guest, not meet editor
		else if(Globals.info_cafeLiterGuest && !Globals.info_literInformTellAboutChang)
		{
			// Holding the clay moves the printing press scene forward, as state 6 does on close.
			if(Globals.tool_clay)
				state = 6;
			else 
				state = 2;
		}
		//pass pass editor already , not meet wardeng
		else if(Globals.info_literInformTellAboutChang && !Globals.info_introChang)
			state = 3;
		else if(Globals.info_introChang && Globals.info_gateNeedPass && !Globals.tool_pass)
			state = 4;
		else if( Globals.info_introChang && Globals.info_gateNeedPass && Globals.info_gateNeedCause)
			state = 5;
		//backup
		else 
			state = 0;
		
		
	}
	
	
	
	public override void OnCloseDialog(){
		

		//haven't meet liter
		if(state == 1)
		{
			Globals.info_cafeLiterGuest = true;
			Globals.SaveGame();
		}
		
		//pass pass editor already , not meet wardeng
		else if(state == 3)
		{
			Globals.info_introChang = true;
			Globals.tool_ink = false;
			Globals.tool_seal = true;
			Globals.SaveGame();
		}
		
		else if(state == 4)
		{
			Globals.tool_pass = true;
			Globals.SaveGame();
		}
		
		
		else if(state == 6)
		{
			// Swaps the press scene: the old man and girl are hidden and the two liter objects are
			// shown.
			old.SetActiveRecursively(false);
			girl.SetActiveRecursively(false);
			liter1.SetActiveRecursively(true);
			liter2.SetActiveRecursively(true);
		}
		
		
		
	}
	
	public override void Update () {
		
		if(Globals.playerRegion == 0)
			myActive = true;
		else 
			myActive = false;

		base.Update();
		

	}
	
	
	
}
