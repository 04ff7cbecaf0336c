/*
 * Chooses the servant dialog by the Chang info flags; closing state 1 records that Lee was asked
 * and saves.
 */
using UnityEngine;

public class npc_changservant : DialogController {

	override public void Update() {
		base.Update();
	}

	override public void OnShowDialog() {
		if (!Globals.info_changHomeAdr) state=0;
		else if (Globals.info_changHomeAdr && !Globals.info_askLeeAboutChang) state=1;
		else state=2;
	}

	override public void OnCloseDialog() {
		switch (state) {
			case 1: 
			{
				Globals.info_askLeeAboutChang=true;
				Globals.SaveGame();
			  break;
			}
		}
	}
}
