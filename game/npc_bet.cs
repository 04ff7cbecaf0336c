/*
 * Offers the dice and roulette games through a dialog. Its state comes from money, past plays and
 * info flags, and the chosen game starts when the dialog closes.
 */
using UnityEngine;

public class npc_bet : DialogController {

	public GameObject myDice;
	public GameObject myRoulette;

	override public void Update() {
		base.Update();
		if (restartDialog) {
			restartDialog=false;
			showDialog();
		}
	}

	/// <summary>
	/// While either game runs, the NPC cannot be activated.
	/// </summary>
	override public void activate() {				// lock the contol only avarible for other game
			if (Globals.game_dice || Globals.game_roulette) return;
			else base.activate();

		}


	override public void OnShowDialog() {
		if (Globals.game_dice || Globals.game_roulette) state=6;
		else if (Globals.money<Globals.game_gambleBet) state=0;
		else if (Globals.game_gambled>0) { // not first time
			if (Globals.game_gambled>=1 && !Globals.info_gaoFuUseful) state=2;
			else if (Globals.game_gambled>=5 && !Globals.info_gaoMapPiece) state=3;
			else state=1;
		} else { 	state=1;
		}
	}

	override public void OnCloseDialog() {
		switch (state) {
			case 0: return; // do nothing
			case 5 :
			case 1:    
				// Button 0 starts dice and button 1 roulette. Both switch to that game's camera
				// and set the stealth, no-save and freeze flags.
				if (lastBtn==0) {
					Globals.game_dice=true;
					Globals.game_roulette=false;
					myDice.active=true;
					Globals.switchCam(myDice.camera,true);
					Globals.stealth=true;
					Globals.noSave=true;
					Globals.freezeTheOne=true;
				} else if (lastBtn==1) {
					Globals.game_dice=false;
					Globals.game_roulette=true;
					myRoulette.active=true;
					Globals.switchCam(myRoulette.camera,true);
					Globals.stealth=true;
					Globals.noSave=true;
					Globals.freezeTheOne=true;
				}
				break;
			case 2 : Globals.info_gaoFuUseful=true;
					 break;
			case 3 : Globals.info_gaoMapPiece=true;
					 break;
			case 4 : return;			// do nothing
			case 6: break;
		}
	}
}
