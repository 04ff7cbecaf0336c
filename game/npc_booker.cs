/*
 * Picks the bookseller dialog from the poem result in game_bookMatch and the Chang info flags.
 * Closing state 0 or 3 resets the result to 0, and closing state 1 records the home address and
 * saves.
 */
using UnityEngine;

public class npc_booker : DialogController {

	override public void Update() {
		base.Update();
	}

	override public void OnShowDialog() {
		if (Globals.game_bookMatch==-1) state=0;
		else if (Globals.game_bookMatch==0) state=3;
		else if (Globals.game_bookMatch==1 && !Globals.info_changHomeAdr) state=1;
		else if (Globals.game_bookMatch==2) state=3;
		else if (Globals.info_changHomeAdr && !Globals.info_askLeeAboutChang) state=4;
		else if (Globals.info_askLeeAboutChang && !Globals.info_meetLee1st && !Globals.info_leeWhere) state=5;
		else state=6;
	}

	override public void OnCloseDialog() {
		switch (state) {
			case 0: case 3 : Globals.game_bookMatch=0; break;
			case 1: 
			{ Globals.info_changHomeAdr=true;
			  Globals.SaveGame();
			  break;
			}
		}
	}
}
