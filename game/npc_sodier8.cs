/*
 * Runs a soldier who demands more than 1000 money. Paying lets him walk on, refusing starts the
 * peg game, and PegDialog brings the result back into the dialog. pegAlive blocks activate while
 * that game runs.
 */
using UnityEngine;

[System.Serializable]
public class npc_sodier8 : DialogController {

	public GameObject myPegGame;
	
	private bool pegAlive;
	private GameObject mainMenu;
	
	
	public override void OnReachWayPoint (int ptn){
		// Each reached waypoint re-enables auto activation, which activate turns off when a dialog
		// starts.
		isAutoActivate = true;
	}
	
	public override void Start (){
		base.Start();
		
		mainMenu = GameObject.Find("UI");
		
	}
	
	public override void Update (){
		
		base.Update();
		
		if (restartDialog){
			restartDialog = false;
			showDialog();
		}
		
	}

	public override void activate (){
		//block retrigger
		if (pegAlive) return;
		
		// Strictly more than 1000 is needed, so with exactly 1000 nothing happens.
		if (Globals.money > 1000) {
			state = 0;
			isAutoActivate = false;
			animation.CrossFade("soldier8_idle");
			base.activate();
		}
	}
	
	public virtual void PegDialog (int st){
		//bubble warp out, npc back to dialog
		Globals.DBG("back to dialog");
		pegAlive = false;
		state = st;
		// This undoes the noSave set when the peg game started, and the NPC starts walking again
		// afterwards.
		Globals.noSave = false;
		mainMenu.SendMessage("playBGM", 0);
		showDialog();//invoke next dialog
		isMoving = true;
	}
	
	public override void OnCloseDialog (){
		if (state == 0){
			
			if (lastBtn == 0){
				state = 1;
				restartDialog = true;
			}else{
				
				Globals.noSave = true;
		        Globals.freezeTheOne = true;
				// StartPEG is sent to this object and its children with the argument 0.
				gameObject.BroadcastMessage("StartPEG",(object)0);
				
				pegAlive = true;
				isMoving = false;
				mainMenu.SendMessage("playBGM8", 0);
				
			}
		}else if(state == 1 || state == 4){
			// States 1 and 4 are the ones that cost the 1000.
			Globals.money -= 1000;
			animation.CrossFade("soldier8_walk");
		}else if (state == 3){
			animation.CrossFade("soldier8_walk");
		}else if (state == 2){
			myPegGame.active = true;		
		}
		
	}
	
}
