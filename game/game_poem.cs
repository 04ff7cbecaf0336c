/*
 * Asks one of three poem-matching questions as a dialog: each set shows one of two poems and the
 * player answers with a button. Results are kept per set in Globals, and all three solved set
 * game_bookMatch to 1 while a wrong answer sets it to 2.
 */
using UnityEngine;

public class game_poem : DialogController {

	public int setID=0;
	public int titleID=0;

	/// <summary>
	/// Expected button per question, indexed by setID*2+titleID: set 1 with title 1 uses index 3,
	/// so button 0 is right.
	/// </summary>
	int [] ans=new int[]{1,0,1,0,0,1};
	
	public GameObject nameTag;
	public GameObject[] poem;

	public AudioClip succSnd;
	public AudioClip failSnd;

	override public void Update() {

		base.Update();
		if (restartDialog) {
			restartDialog=false;
			showDialog();
		}
	}

	override public void Start () {

		base.Start();
		if (ifSucc()) {
			this.mySetVisible(false,nameTag);
			nameTag.active=false;
			this.mySetVisible(true,poem[Globals.game_poemMatchIDs[setID]]);
			this.mySetVisible(false,poem[(Globals.game_poemMatchIDs[setID]+1)%2]);
            poem[(Globals.game_poemMatchIDs[setID] + 1) % 2].active = false;

		} else {
			// The parity of Globals.cSecond picks which of the two poems this set asks about, and
			// storing it lets the solved view show the same one later.
			titleID=Globals.cSecond%2;
			Globals.game_poemMatchIDs[setID]=titleID;
			this.mySetVisible(true,nameTag);
			this.mySetVisible(true,poem[Globals.game_poemMatchIDs[setID]]);
			this.mySetVisible(false,poem[(Globals.game_poemMatchIDs[setID]+1)%2]);
            poem[(Globals.game_poemMatchIDs[setID] + 1) % 2].active = false;
		}	

    }


	override public void OnShowDialog() {
		// States 0 to 5 are the questions, 6 is success, 7 failure and 8 already solved. A
		// just-solved set keeps 6 so its result still shows.
		if (state!=6 && ifSucc()) state=8;
		else if (state<6) state=setID*2+titleID;
		Globals.DBG("state="+state);
	}

	override public void OnCloseDialog() {
		if (state==8) return;  // do nothing
		if (state==6) { 
			if (Globals.game_poemMatch1==1 && Globals.game_poemMatch2==1 && Globals.game_poemMatch3==1) 
				Globals.game_bookMatch=1;
			state=0;
		} else 	if (state==7) {
			Globals.game_bookMatch=2; 
			state=0;
		}
		else {   // start or end of level check
			int ansID=setID*2+titleID;
			Globals.DBG("2 state="+state+"-"+ansID);
			if (lastBtn==ans[ansID]) { 
				Globals.DBG("succ");
				if (Globals.soundSW && npcSnd && audio) audio.PlayOneShot(succSnd);
				state=6;
				if (setID==0) Globals.game_poemMatch1=1;
				if (setID==1) Globals.game_poemMatch2=1;
				if (setID==2) Globals.game_poemMatch3=1;
				this.mySetVisible(false,nameTag);
				nameTag.active=false;
			} else { 
				Globals.DBG("error");
				if (Globals.soundSW && npcSnd && audio) audio.PlayOneShot(failSnd);
				state=7;
			}
			// Update reopens the dialog on the next frame to show the state 6 or 7 result.
			restartDialog=true;
		}
	}

	virtual public bool ifSucc() {
		return ((setID==0 && Globals.game_poemMatch1==1) ||  
				(setID==1 && Globals.game_poemMatch2==1) || 
				(setID==2 && Globals.game_poemMatch3==1));
	}
}
