/*
 * Meat seller dialog that runs a three-step ham chain and a later question about a boy, all
 * through Globals flags. OnShowDialog derives the state from those flags unless state 6 or 7 is
 * pending. OnCloseDialog applies the state's effects, sometimes presets the next state, and saves.
 * Update allows interaction only in player region 0 and reopens the dialog when a close requested
 * it.
 */
using UnityEngine;


[System.Serializable]

public class npc_meat_Dialog : DialogController {



	public override void OnShowDialog(){

		if(state==6 || state==7) return;

		//don't need pepper, haven't get ham
		if(!Globals.tool_pepper && !Globals.info_hamGet && !Globals.info_hamReady1 && !Globals.info_hamReady2)
			state = 0;
		//already get ham(everything finished)
		else if(Globals.info_hamGet)
		{
			if(Globals.info_cinnamonDemand)
			{
				if(!Globals.info_meatAskBoy) state = 5;
				else if(!Globals.info_boyFound) state = 8;
				else if(Globals.info_meatBoyDone) state = 10;
				
				else state = 9;
			}
			else state = 4;
		}
			
		//first give pepper, ham making 
		else if(!Globals.info_hamReady1)
				state = 1;
		//second step
		else if(Globals.info_hamReady1 && !Globals.info_hamReady2)
				state = 2;
		//third step, finish
		else 	state = 3;

	}
	
	
	
	public override void OnCloseDialog(){
		
		if(state == 0)
			Globals.info_meatNeedPepper = true;

		//first
		if(state == 1)
		{
			Globals.tool_pepper = false;
			Globals.info_hamReady1 = true;
			state = 2;
		}
		//second
		else if(state == 2)
		{
			Globals.info_hamReady2 = true;
			state = 3;
		}
		else if(state == 3)
		{
			Globals.tool_sausage = true;
			Globals.info_hamGet = true;
			Globals.SaveGame();
			
			state = 4;
		}
		
		//meat ask if boy found
		else if(state == 5)
		{
			if(lastBtn == 0)
				state = 7;
			else 
				state = 6;
			
			// Button 0 leads to state 7 and any other button to 6. The reopened dialog keeps that
			// state because OnShowDialog returns early for 6 and 7.
			restartDialog = true;
		}
		else if(state == 6 || state == 7)
		{
			Globals.info_meatAskBoy = true;
			state = 0;
			Globals.SaveGame();
		}
		
		//last talk after boy done
		else if(state == 9)
		{
			Globals.info_meatBoyDone = true;
		}


		Globals.SaveGame();

	}
	
	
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

}
