/*
 * Runs the tailor dialog that sells tool_luxClothes for 1000 and later swaps tool_detectorPlate
 * for tool_detector. paid, done and state are kept in PlayerPrefs under cloth_ keys: Awake reads
 * them and saveState writes them after every OnCloseDialog, so the conversation resumes where it
 * stopped. Close handlers chain states through restartDialog, which Update turns into a new
 * showDialog.
 */
using UnityEngine;

[System.Serializable]
public class npc_clothes : DialogController {

	private bool paid;
	private bool done;
	
	public override void Awake (){
	    	// Each value is read only when its key exists, so a first run keeps the default false
	    	// values and the inherited state.
	    	if (PlayerPrefs.HasKey("cloth_paid")) paid = PlayerPrefsX.GetBool("cloth_paid"); 
	    	if (PlayerPrefs.HasKey("cloth_done")) done = PlayerPrefsX.GetBool("cloth_done");
			if (PlayerPrefs.HasKey("cloth_state")) {
				Globals.DBG("cloth has key");
				state = PlayerPrefs.GetInt("cloth_state");
			}
	}

	public override void saveState (){
		Globals.DBG("cloth saveState");
		PlayerPrefsX.SetBool("cloth_paid",paid);
		PlayerPrefsX.SetBool("cloth_done",done);
		PlayerPrefs.SetInt("cloth_state",state);
	}
	
	public override void Update (){
		
		base.Update();
		
		if (restartDialog){
			restartDialog = false;
			showDialog();
		}else if (Globals.dress == 2 && Globals.tool_luxClothes && Globals.tool_detectorPlate && !done){
			// done makes sure finishDetector is scheduled only once. finishDetector resets it when
			// it cannot open the dialog, which lets this branch schedule another 10-second try.
			done = true;
			Invoke ("finishDetector",10);
		}
	
	}
	
	public virtual void finishDetector (){
		if (Globals.onDialog || Globals.stealth){
			done = false;
		}else{
			state = 13;
			showDialog();
		}
	}
	
	public override void OnShowDialog (){
		// States 12 and 13 are kept as they are, which ends the lux-clothes branching once one of
		// them is reached.
		if (state >= 12) return;
		
		if (Globals.tool_luxClothes){
			// In dress 2 the first talk gives state 10 and the next gives 12, which then sticks.
			if (Globals.dress == 2){
				if (state == 10){
					state = 12;
				}else{
					state = 10;
				}
			}else{
				state = 11;
			}
		}else if (state == 9 && Globals.money >=1000){
			state = 8;
		}
	}

	public override void OnCloseDialog ()
	{
		switch (state){
			case 4:
			case 0:
				// Button 0 picks state 1 when money is under 1000 and state 2 otherwise. Any other
				// button gives state 3, whose close moves to 4 so the same choice is offered
				// again.
				if (lastBtn == 0) {
					if (Globals.money < 1000) state = 1;
					else state = 2;
				} else state = 3;
				restartDialog = true;
				break;
			
			case 2:
			case 1:
				// Only state 2 charges here. State 1 reaches state 5 unpaid and may be charged
				// later in state 8.
				if (state == 2){
					paid = true;
					Globals.money -= 1000;
				}
				
				state = 5;
				restartDialog = true;
				break;
			
			case 5:
				state = 6;
				break;
			
			case 6:
				state = 7;
				break;
			
			case 7:
				// Example: with money at 800 and nothing paid, the result is state 9. OnShowDialog
				// then turns 9 into 8 once money reaches 1000.
				if (paid || Globals.money >= 1000) state = 8;
				else if (Globals.money < 1000) state = 9;
				break;
			
			case 8:
				// The 1000 is taken here only if it was not already paid in state 2.
				if (!paid && Globals.money >= 1000) {
					Globals.money -= 1000;
					paid = true;
				}
				
				Globals.tool_luxClothes = true;
				Globals.SaveGame();
				break;
			
			case 3:
				state = 4;
				break;
			
			case 13:
				state = 12;
				
				Globals.tool_detectorPlate = false;
				Globals.tool_detector = true;
				Globals.SaveGame();
				break;
		}
		
		saveState();
	}
}
