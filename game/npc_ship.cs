using UnityEngine;


[System.Serializable]

public class npc_ship : DialogController {
	
	
	/// <summary>
	/// once blocks repeated showDialog calls from Update; silent blocks activate until ResetShip
	/// runs.
	/// </summary>
	bool once;
	bool silent;
	
	public override void Start(){
		base.Start();
		
		once = true;
		
	}
	
	public override void activate(){
		if(silent) return;
		
		// Any poemFill value other than 0 or 1, such as -1 after a reset or 2 and above, opens the
		// dialog at once.
		if(Globals.game_poemFill != 0 && Globals.game_poemFill != 1 )
			{
				Globals.DBG("ship dlg");
				showDialog();
			}
		else if(Globals.game_poemFill == 1 && once)
			base.activate();
	}
	
	
	
	public virtual void ResetShip(){
		silent = false;
		
		// -1 marks the start of the box puzzle step, which OnShowDialog maps to state 1.
		Globals.game_poemFill = -1;
	    once = true;
		isAutoActivate = true;
	}
	
	public override void OnShowDialog(){
		
		if(!Globals.tool_letter)
			state = 0;
		
		//step1, first talk, setup box
		else if(Globals.game_poemFill == -1)
			state = 1;
		
		//step2, after pepper get, setup pepper
		else if(Globals.game_poemFill == 1)
		{
			//first finishing box puzzle
			if(once && Globals.info_shipDish == 1)
			    state = 4;
			else state = 2;
		}

		//step3, after setup poem, default
		else state = 3;
	
	
	}
	
	
	public override void OnCloseDialog(){
		
		//after showing letter, return
		if(state == 0)
			hero.transform.position = new Vector3(-80.9f, 1.239257f, 19.5f);
		//after confirm box puzzle
		else if(state == 1){
			//close auto activate and time after base.activate()
			//so if listened it once within a looptime, will activate
			isAutoActivate = false;
			// once false together with poemFill 0 lets Update reopen the dialog as soon as
			// poemFill rises above 0.
			once = false;
			
			
			Globals.game_poemFill = 0;
			// Saving is turned off while the box puzzle runs, so progress inside it is not written
			// out.
			Globals.noSave = true;
			
			//!!!should be controled by player's position
			//but it's hard here, cause resetting player's position after this event
			Globals.freezeTheOne = true;//disable controls
			
		}
		//after confirm pepper puzzle
		else if(state == 2){
			isAutoActivate = false;
		    once = true;
			// silent stops activate from reopening the dialog until ResetShip clears it.
			silent = true;
		}
		
		//after first finishing box puzzle, add hotelFish
		else if(state == 4)
		{
			Globals.info_shipDish = 2;//next enable;
			
			//leave fish and go to city
			Globals.tool_hotelFish = false;
		}
			
		//step3, after setup poem, init again
		else {
			//come back to bag puzzle step1
			Globals.game_poemFill = -1;
			
			hero.transform.position = new Vector3(-80.9f, 1.239257f, 19.5f);
			
			//on auto again
			
			isAutoActivate = true;
			once = true;
			
		}
		
		
	}
	
	
	
	public override void Update () {

		if(Globals.playerRegion == 0)
			myActive = true;
		else 
			myActive = false;


		base.Update();

		
		if(Globals.info_dockPepper)
			SetVisible(true);
		else 
			SetVisible(false);
		
		// Catches the puzzle reporting a result (poemFill > 0) and shows the dialog exactly once
		// per reset of once.
		if(Globals.game_poemFill > 0 && !once)
			{
				Globals.DBG("update dialog");
				once = true;
				
				//just like it after dialog controller init!  yeah
				showDialog();
			}
		
	}
	
	
}
