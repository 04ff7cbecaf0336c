/*
 * Runs a treasure matching dialog for pearl (id 1), bangle (id 2) and coral (id 3). OnShowDialog
 * picks a state from the Globals match flags and whether a tool was used. OnCloseDialog acts on
 * that state and the pressed button: it opens a viewing camera, undoes a pending match, or buys
 * the item, then hides this object and saves. restartDialog makes Update reopen the dialog with a
 * follow-up state, and fromRestart stops OnShowDialog from overwriting it.
 */
using UnityEngine;

public class game_treasure : DialogController {

	public int id;
	bool fromTool=false;
	bool fromRestart=false;
	public GameObject fcam;
	public Texture2D exitBtn;
	/// <summary>
	/// Lets the success or fail sound play once per tool use; Update clears it when a new tool use
	/// starts.
	/// </summary>
	bool sndDone=false;
	

	// connect sound var
	public AudioClip succSnd;
	public AudioClip failSnd;

	virtual public void playSnd(bool succ) {
		if (Globals.soundSW && npcSnd && audio) { 
			if (succ) audio.PlayOneShot(succSnd);
			else audio.PlayOneShot(failSnd);
		}
	}


	override public void OnGUI() { 
		
		base.OnGUI();
		if (fcam.active && !Globals.onDialog) {
			Globals.mySkin.button.normal.background=exitBtn;
				if (GUI.Button(new Rect(Screen.width-exitBtn.width*Globals.scrFactor.x,Screen.height-exitBtn.height*Globals.scrFactor.y,exitBtn.width*Globals.scrFactor.x,exitBtn.height*Globals.scrFactor.y), string.Empty, Globals.mySkin.button)) {
					Globals.switchCam(fcam.camera,false);
					fcam.active=false;
					Globals.stealth=false;
					resetTreasure();
				}
		}
	}

	override public void Update() {

		base.Update();
		// Once the related tool is owned the object is switched off, which also stops this Update.
		if ((id==1 && (Globals.tool_pearl3 || Globals.info_gaoservantLoverWantMoreFromLee)) ||
		    (id==2 && Globals.tool_bangleComplete) ||
			(id==3 && Globals.tool_coral4)) {
				this.gameObject.active=false;
			}
		if (restartDialog) {
			restartDialog=false;
			fromRestart=true;
			showDialog();
		} else {
			// Tool use is a one-shot global request: only the selected treasure takes it, and
			// clearing the flag opens the dialog once.
			if (Globals.game_treasureSelected!=id) return;   // not the one selected ; no need to popup dialog
			if (Globals.game_treasureUseTool) { 				// start matching using tool
				Globals.DBG("from tool");
				Globals.game_treasureUseTool=false;
				fromTool=true;
				sndDone=false;
				showDialog();
			}
		}
	}

	void resetTreasure() { 
		if (Globals.game_treasureMatchPearl==1) Globals.game_treasureMatchPearl=0;
		if (Globals.game_treasureMatchCoral==1)  Globals.game_treasureMatchCoral=0;
		if (Globals.game_treasureMatchBangle==1) Globals.game_treasureMatchBangle=0;
	}
	
	override public void OnShowDialog() {
		Globals.DBG("source:"+id+":"+fromTool+"-"+fromRestart+"-"+state);

			// A restarted dialog keeps the follow-up state chosen on close, and states 4, 5, 7 and
			// 8 are follow-ups as well.
			if (fromRestart) return;
			if (state==4 ||
				state==5 ||
				state==7 ||
				state==8) {
				return;
			}
			if (!Globals.game_treasureOn) state=2;   // no puzzle
			else { 
			// A match flag of 0 gives state 1 after a tool use and the view offer 0 after a plain
			// click. A flag of 1 means matched (3), and other values lead to the second offer (6).
			if (id==1) {     // pearl
				if (Globals.game_treasureMatchPearl==0)   // not done 
					if (fromTool) { 	// called from tool
						if (!sndDone) {
							playSnd(false);
							sndDone=true;
						}
						state=1;
					}
					else state=0;// called from user
				else if (Globals.game_treasureMatchPearl==1) { 
						if (!sndDone) {
							playSnd(true);
							sndDone=true;
						}
						state=3;
				}
				else state=6;
			} else if (id==2) {   // bangle
				if (Globals.game_treasureMatchBangle==0) 
					if (fromTool) {	
						if (!sndDone) {
							playSnd(false);
							sndDone=true;
						}
						state=1;
					}
					else state=0;
				else if (Globals.game_treasureMatchBangle==1) {
					if (!sndDone) {
							playSnd(true);
							sndDone=true;
						}
					state=3;
				}
				else state=6;
			} else if (id==3) { 
				if (Globals.game_treasureMatchCoral==0) 
					if (fromTool) {	
						Globals.DBG("11");
						if (!sndDone) {
							playSnd(false);
							sndDone=true;
						}
						state=1;
					}
					else  { 
						Globals.DBG("22");
						state=0;
					}
				else if (Globals.game_treasureMatchCoral==1) {
						// Coral moves to 2 at once and has no second-offer branch, so for other
						// coral values the state is left as it was.
						Globals.game_treasureMatchCoral=2;
						if (!sndDone) {
							playSnd(true);
							sndDone=true;
						}
						state=3;
				}
			} else {
				if (fromTool) {	
					if (!sndDone) {
						playSnd(false);
						sndDone=true;
					}
					state=1;
				} else state=0;
			}
			Globals.DBG("f state="+state);
			}
	}

	override public void OnCloseDialog() {
		fromTool=false;
		fromRestart=false;
		if (state==0) { 	// 'view' answer - activate cam
			Globals.game_treasureSelected=id;
			// Centres the follow camera over this object in x and z, keeping its height.
			fcam.transform.position=new Vector3(this.transform.position.x,fcam.transform.position.y,this.transform.position.z);
			fcam.active=true;
			Globals.switchCam(fcam.camera,true);
			Globals.stealth=true;
		} else if (state==1) { 	// 'exit'  - back to normal
			Globals.switchCam(fcam.camera,false);
			fcam.active=false;
			Globals.stealth=false;
			// Undoes a match still at 1 so the next attempt starts over, while values 2 and 3
			// stay.
			resetTreasure();
		} else if (state==3) {    // end of do match
			Globals.switchCam(fcam.camera,false);
			fcam.active=false;
			Globals.stealth=false;
			// Yes buys at 500 for the pearl or 1000 for the bangle. With 800 money a pearl goes to
			// state 4, while too little money, or any other id, goes to 8.
			if (lastBtn==0) { 		// yes
				if (id==1 && Globals.money>=500) {
					Globals.game_treasureMatchPearl=2;
					state=4;
				}
				else if (id==2 && Globals.money>=1000) {
					Globals.game_treasureMatchBangle=2;
					state=4;
				} 
				else {
					if (id==1) Globals.game_treasureMatchPearl=3;
					else if (id==2) Globals.game_treasureMatchBangle=3;	
					state=8;
				}
			}
			else if (lastBtn==1) {  // no
				if (id==1) Globals.game_treasureMatchPearl=3;
				else if (id==2) Globals.game_treasureMatchBangle=3;				
				state=5;
			}
			// Any answer reopens the dialog in its follow-up state. A negative lastBtn instead
			// swaps the coral tool flags, hides the object and saves, whatever the id.
			if (lastBtn>=0) 
				restartDialog=true;  
			else {		// when user cancel coral naklace, go to clean up mode
					Globals.tool_coral1=false;          // remove coral big one in illegal list
					Globals.tool_coral4=true;
					this.SetVisible(false);
					Globals.SaveGame();
			}
		} else if (state==4) {
			// The purchase is carried out when the follow-up dialog closes, and any id other than
			// 1 takes the bangle branch.
			if (id==1) {
				Globals.money-=500;
				Globals.tool_pearl1=false;				// remove pearl chain won from illegal list
				Globals.tool_pearl3=true;
				this.SetVisible(false);
				Globals.SaveGame();
			} else  {
				Globals.money-=1000;
				Globals.tool_bangle=false;				// remove bangle won from illegal list
				Globals.tool_bangleComplete=true;
				this.SetVisible(false);
				Globals.SaveGame();
			}
			state=0;
		}
		else if (state==5) {   // no, do not buy ;
			state=0;
		} else if (state==6) {
			// The second offer costs double: 1000 for the pearl and 2000 for the bangle.
			if (lastBtn==0) {
				if ((id==1 && Globals.money>=1000) ||
					(id==2 && Globals.money>=2000))
					state=7;   					// got fake pearl or bangle
				else state=8;                   // do not have enough money
			}
			else state=5;
			restartDialog=true;
		} else if (state==7) {
			if (id==1) {
				Globals.money-=1000;
				Globals.tool_pearl1=false;				// remove pearl chain won from illegal list
				Globals.tool_pearl3=true;
				this.SetVisible(false);
				Globals.SaveGame();

			} else {
				Globals.money-=2000;
				Globals.tool_bangle=false;				// remove bangle won from illegal list
				Globals.tool_bangleComplete=true;
				this.SetVisible(false);
				Globals.SaveGame();
			}
			state=0;
		} else if (state==8) {   // no money
			state=0;
		}
	}
}
