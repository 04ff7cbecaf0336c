/*
 * Dialog that runs a peg game and takes back its result. Closing state 0 blocks saving and sends
 * StartPEG, and activation is ignored until PegDialog receives a non-negative result, unblocks
 * saving and reopens the dialog.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class flowerGarden : DialogController
{
	private bool pegStarted;

	private int msgIn;

	public flowerGarden ()
	{
		// -1 means no result yet; state 0 is chosen only while it holds -1.
		this.msgIn = - 1;
	}

	public override void  activate ()
	{
		if (pegStarted) {
			return;
		}
		
		base.activate();
	}

	public override void  OnShowDialog ()
	{
		if (Globals.game_garden == 3 && this.msgIn == - 1) {
			state = 0;
		} else if (Globals.game_garden == 1) {
			state = 1;
		} else {
			state = 2;
		}
	}

	public override void  OnCloseDialog ()
	{
		if (state == 0) {
			pegStarted = true;
			Globals.noSave = true;
			this.gameObject.SendMessage("StartPEG", (object)0);
		} else if (state == 1) {
			this.gameObject.active = false;
			Globals.SaveGame();
		} else {
			this.msgIn = - 1;
		}
	}

	public virtual void  PegDialog (int st)
	{
		this.msgIn = st;
		Globals.DBG(RuntimeServices.op_Addition("receive peg:", st));
		
		if (this.msgIn >= 0) {
			if (this.msgIn == 1) {
				// A result of 1 sets game_garden to 1, so the reopened dialog takes state 1.
				Globals.game_garden = 1;
			}
			
			pegStarted = false;
			Globals.noSave = false;
			
			showDialog();
		}
	}
}
