using UnityEngine;


[System.Serializable]

public class npc_poor1_Dialog : DialogController {
	
	public GameObject mark;

	public override void Update () {
		
		if(Globals.playerRegion == 0)
			myActive = true;
		else 
			myActive = false;
		
		base.Update();
		
		if(restartDialog)
		{
			restartDialog = false;
			showDialog();
		}
		
	}
	

	/// <summary>
	/// Branch order is the priority. A later branch is reached only when every earlier condition is
	/// false, so reordering changes which line the player sees.
	/// </summary>
	public override void OnShowDialog(){
	
		
		//not hungry
		if(!Globals.info_poorNeedFood)
			state = 0;
		//gave bag ,not gave mark
		else if(Globals.tool_bun && !Globals.info_drawingTree)
		{
			//mark already pick
			if(Globals.info_drawingUnderCorpse) state = 1;
			//never found mark
			else state = 5;
		}
		else if(!Globals.tool_bag && Globals.info_drawingTree)
			state = 7;
		
		//find cinnamon tree
		else if(Globals.info_cinnamonTree && !Globals.tool_cinnamon)
			state = 8;
		
		//talk to different things
		
		//find cinnamon tree , doesn't need meat 
		else if(Globals.info_poorNeedMeat && !Globals.tool_sausage && !Globals.info_cinnamonTree)
			state = 9;
		
		//interesting different conversation , default
		else if(Globals.info_cinnamonNeed && !Globals.info_poorNeedMeat)
			{
				if(Globals.tool_sausage) 
					state = 6;
				else
					state = 2;
			}
		
		else if(Globals.tool_sausage && Globals.info_cinnamonNeed  && !Globals.info_cinnamonTree)
			state = 3 ;//poor suggest zx to go back jungle 
		
		//cooresponding to npc_veg's talk
		else if(!Globals.info_cinnamonNeed && !Globals.info_poorNeedMeat && Globals.tool_sausage)
			state = 5;
		
		//default
		else
			state = 4; //natural buy food thin
		


	}
	
	
	public override void OnCloseDialog(){
		
		if(state == 0)
		{
			Globals.info_poorNeedFood = true;
			Globals.SaveGame();
		}
		else if(state == 1)
		{
			// The bun is handed over for the mark, so the mark object becomes active in the scene.
			Globals.tool_bun = false;
			Globals.info_drawingTree = true;
			mark.SetActiveRecursively(true);
			Globals.SaveGame();
		}
		else if(state == 2)
		{
			Globals.info_poorNeedMeat = true;
			Globals.SaveGame();
		}
		else if(state == 3)
		{
			// The sausage is traded here, which also unlocks the cinnamon tree and gives the
			// coral.
			Globals.tool_sausage = false;
			Globals.info_cinnamonTree = true;
			Globals.tool_coral1 = true;
			Globals.SaveGame();
		}

		else if(state == 6)
		{
			// This sets the meat flag without saving. The restarted dialog then runs OnShowDialog
			// again and reaches a different state.
			Globals.info_poorNeedMeat = true;
			restartDialog = true;
		}
	}
	
	
}
