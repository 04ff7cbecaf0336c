/*
 * Drives the china-identification and jar-jigsaw dialog. OnShowDialog maps game_chinaIdentify,
 * game_chinaJigsaw and the gaoservant info flags to a dialog state, and OnCloseDialog applies that
 * state's effects, such as switching to jarCam, entering stealth with saving blocked, or granting
 * tool_china. Update reopens the dialog when restartDialog is set, when the jigsaw is running with
 * game_chinaJigsaw at 1 after jarCam has been turned off, or when game_chinaIdentify is 1 before
 * game_chinaIdentifyDone. State 6 sets game_chinaJigsaw to 3 and restarts, so the next
 * OnShowDialog lands on state 8.
 */
using UnityEngine;

[System.Serializable]
public class npc_china : DialogController {

	private bool once;

	public GameObject jarCam;
	
	private GameObject mainMenu;
	
	public override void Start (){
	    base.Start();
	    // Found by name once here, then used for the BGM messages in Update and OnCloseDialog.
	    mainMenu = GameObject.Find("UI");
	}
	
	public override void Update (){	
		base.Update();	
		
		if (restartDialog){
			// restartDialog is cleared before showDialog, so each request chains exactly one
			// dialog.
			restartDialog = false;
			showDialog();
		}else if (Globals.game_chinaJigsawOn){
			// This branch calls showDialog on every frame that these conditions hold, once jarCam
			// has been deactivated.
			if (Globals.game_chinaJigsaw == 1 && !jarCam.active){
				showDialog();
			}
		}else if (Globals.game_chinaIdentify == 1 && !Globals.game_chinaIdentifyDone){
			// Only states 1 and 2 set game_chinaIdentifyDone, so this branch keeps firing until
			// one of them has closed.
			showDialog();
			mainMenu.SendMessage("playBGM", 0);
		}
			
	}
	
	public override void activate (){ 
			// Player triggering is ignored while game_chinaIdentify is 0 or the jar camera is
			// active.
			if (Globals.game_chinaIdentify!=0 && !jarCam.active) base.activate();
	}
	
	public override void OnShowDialog (){
		
		// The mapping is as follows. -1 gives 0. 1 walks the knowledge flags and then
		// game_chinaJigsaw: 0 gives 4, 1 gives 5, 7 or 9, 2 gives 6 and 3 gives 8. 2 gives 3 and 3
		// gives 8. Any other value leaves state unchanged.
		if (Globals.game_chinaIdentify == -1) state = 0;
		else if (Globals.game_chinaIdentify == 1){
			if (Globals.info_gaoservantKnowsChinaboss){
				if(Globals.info_gaoHireNews){
					if (Globals.game_chinaJigsaw == 0){
						state = 4;
					}else if (Globals.game_chinaJigsaw == 1){
						if (Globals.info_gaoservantLover){
							if (Globals.info_gaoservantLoverWantMoreFromLee) state = 7;
							else state = 9;
						} else state = 5;
					}else if (Globals.game_chinaJigsaw == 2) state = 6;
					else if (Globals.game_chinaJigsaw == 3) state = 8;	
				} else state = 2; //ask hire
			} else state = 1 ; 
		}else if (Globals.game_chinaIdentify == 2) state = 3;
		else if (Globals.game_chinaIdentify == 3) state = 8;
	
	}
	
	public override void OnCloseDialog (){
		if (state == 0){
			Globals.DBG(state + " :into china state:" + Globals.game_chinaIdentify);
			// With game_chinaIdentify at 0, activate ignores this NPC afterwards.
			Globals.game_chinaIdentify = 0;
			Globals.stealth = true;
			Globals.noSave = true;
			Globals.freezeTheOne = true;
			mainMenu.SendMessage("playBGM9", 0);
		}else if (state == 1){
			Globals.game_chinaIdentifyDone = true;
		}else if (state == 2){ 
			Globals.game_chinaIdentifyDone = true;
			Globals.info_gaoHireNews = true;
		}else if (state == 3){
			Globals.DBG(state + " :into china state:" + Globals.game_chinaIdentify);
			// Value 3 routes the next OnShowDialog to state 8.
			Globals.game_chinaIdentify = 3;
		} else if (state == 4){ //show jar and begin
			Globals.game_chinaJigsawOn = true;
			// While jarCam is active, activate is blocked as well.
			jarCam.active = true;
			Globals.switchCam(jarCam.camera, true);
			Globals.stealth = true;
			Globals.noSave = true;
		    Globals.freezeTheOne = true;	
		} else if (state == 5){ //got it
			Globals.game_chinaJigsawOn = false;
			Globals.tool_china = true;
			Globals.info_gaoservantLover = true;
			Globals.SaveGame();
		} else if (state == 6){ //sorry I don't want it
			Globals.game_chinaJigsawOn = false;
		    Globals.game_chinaJigsaw = 3;   	
		    restartDialog = true;
		}else if (state == 7){ //wanna piece?
			Globals.game_chinaJigsawOn = false;
		} else if (state == 8){// sorry last step by jar.
			// Only the first button acts. If game_chinaIdentify is 3, it returns to 0 with stealth
			// and no-save set. Otherwise, if game_chinaJigsaw is 3, it reopens the jar view to
			// retry the jigsaw.
			if (lastBtn == 0) {
                     if (Globals.game_chinaIdentify == 3){
	                     Globals.game_chinaIdentify = 0;
	                     Globals.stealth = true;
	                     Globals.noSave = true;
                     }else if (Globals.game_chinaJigsaw == 3){
                    	 jarCam.active = true;
						Globals.switchCam(jarCam.camera, true);
						Globals.stealth = true;
						Globals.noSave = true;
						Globals.game_chinaJigsawOn = true;
                     } 
   
            }    
            
		} else if (state == 9){
			Globals.game_chinaJigsawOn = false;
		}
	}
	
}
