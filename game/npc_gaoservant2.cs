/*
 * Runs the gaoservant talk about the gold pearl and the recruit ride, using two pieces of state.
 * paid is stored in PlayerPrefs under gaoOut_paid. qState is a forced state that OnShowDialog uses
 * unchanged whenever it is 8 or more. Otherwise OnShowDialog picks a state from game_recruit and
 * the gaoservant, pearl and gold-pearl flags. OnCloseDialog applies the effects, sets qState and
 * restartDialog, then saves paid on every close. Update reopens the dialog while restartDialog is
 * set.
 */
using UnityEngine;

[System.Serializable]
public class npc_gaoservant2 : DialogController {
	
	private int qState;
	private int paid;
	
	public npc_gaoservant2() {
		// The value -1 keeps qState below 8, so OnShowDialog starts from the flag checks.
		qState = -1;
	}
	//state 0-1-2-3 egypt quote  
	//4 how much  5 ok give you first but 2nd maybe more 
	//6 bye  7 moto or taxi  8 got or sure
	
	public override void Awake (){
	    	// paid values: 0 means not decided, 1 means price_gaoOut was paid, 2 means declined
	    	// with button 1, and 3 means button 0 was chosen without enough money.
	    	if (PlayerPrefs.HasKey("gaoOut_paid")) paid = PlayerPrefs.GetInt("gaoOut_paid");
	}

	public override void saveState (){
		PlayerPrefs.SetInt("gaoOut_paid",paid);
	}
	
	public override void Update (){
		
		base.Update();

		if (restartDialog){
			restartDialog = false;
			showDialog();
		}
			
	}
	
	public override void OnShowDialog (){
		
		// A qState set by the recruit branch pins the state. Resetting qState to 0 hands control
		// back to the checks below.
		if (qState >=8){
			state = qState;
			return;
		}
		
		if (Globals.game_recruit == 2){
			state = 7;
		}else if (Globals.game_recruit == 1){
			state = 6;
		}else if (!Globals.info_gaoservantKnowsChinaboss){
			state = 0;
		}else if (Globals.info_gaoHireNews){
			if (!Globals.info_gaoservantSayRules){
				state = 1;
			}else if (Globals.tool_pearl3 && Globals.info_gaoservantLover){
				state = 2;
			}else if (!Globals.tool_pearl3){ 
				if (Globals.info_gaoservantLoverWantMoreFromLee){
					if (Globals.tool_goldPearl || Globals.info_goldPearlGiven){
						// Example: with the gold pearl already given and paid at 0, the result is
						// state 17, which charges without taking the pearl again. With paid at 2
						// or 3 the result is state 15, whose close resets paid to 0.
						if (paid == 0){
							if (Globals.info_goldPearlGiven){
								state = 17;
							}else{
								state = 5;
							}
						}else if (paid == 1){
							state = 14;
						}else if (paid == 2){
							state = 15;
						}else if (paid == 3){
							state = 15;
						}
					}else state = 4;
				}else state = 3;	
			}			
		}else state = 0;
		
	}
	
	public override void OnCloseDialog (){
		if (state == 0){
			Globals.info_gaoservantKnowsChinaboss = true;	
			Globals.SaveGame();
		}else if (state == 1){
			Globals.info_gaoservantSayRules = true;
			Globals.SaveGame();
		}else if (state == 2){
			Globals.tool_pearl3 = false;
			Globals.info_gaoservantLoverWantMoreFromLee = true;
			Globals.SaveGame();
		} else if (state == 3 || state == 4){
			
		} else if (state == 5 || state == 17){
			if (state == 5){
				Globals.tool_goldPearl = false;
				Globals.info_goldPearlGiven = true;
				Globals.SaveGame();
			}
			
			// Button 0 charges price_gaoOut when it is affordable, and otherwise sets paid to 3.
			// Buttons other than 0 and 1 leave paid unchanged.
			if (lastBtn == 0 && Globals.money >= Globals.price_gaoOut){
				Globals.money -= Globals.price_gaoOut;
				 paid = 1;
			}else if (lastBtn == 0 && Globals.money < Globals.price_gaoOut){
				paid = 3;
			} else if (lastBtn == 1){
				paid = 2;
			}
			restartDialog = true;			
		}else if (state == 14){
			// Random.Range with ints returns 0 to 8, so % 2 + 9 yields state 9 or 10.
			qState = Random.Range(0,9) % 2 + 9;
			restartDialog = true;
		}else if (state == 6){
			Globals.SwitchScene2(Globals.s_Gao);
		}else if (state == 7){
			// There is no restart here, so the forced state 8 appears on the next talk.
			qState = 8;
		}else if (state == 8){
			Globals.game_recruit = 0;
			qState = Random.Range(0,9) % 2 + 9;
			restartDialog = true;
		}else if (state == 9){
			if (lastBtn == 0) qState = 13;
			else{ 
				Globals.game_recruit = 2; qState = 0;
			}
			restartDialog = true;
		} else if (state == 10){
			if (lastBtn == 3) qState = 13;
			else {
				qState = 0; Globals.game_recruit = 2;
			}
			restartDialog = true;
		} else if (state == 11){
			if (lastBtn == 1) Globals.game_recruit = 1;
			else Globals.game_recruit = 2;
			qState = 0;
			restartDialog = true;
		}else if (state == 12){
			if (lastBtn == 2) Globals.game_recruit = 1;
			else Globals.game_recruit = 2;
			qState = 0;
			restartDialog = true;
		}else if (state == 13){
			// The same parity step gives state 11 or 12, and both of those lead back to qState 0.
			qState = Mathf.RoundToInt(Random.Range(0,9) % 2) + 11;
			restartDialog = true;
		}else if (state == 15 || state == 16){ //new gold
			paid = 0;
		}	
	
	saveState();
	}
}
