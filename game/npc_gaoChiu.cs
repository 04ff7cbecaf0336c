/*
 * Dialog character visible only when info_event011 is 2, game_soccer is nonzero and
 * game_truthEvent is positive. Each closed dialog moves its state up by one, stopping at 2.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class npc_gaoChiu : DialogController
{
	public npc_gaoChiu ()
	{
	}

	public virtual void  Update ()
	{
		base.Update();
		
		if (Globals.info_event011 == 2 && Globals.game_soccer != 0 && Globals.game_truthEvent > 0) {
			SetVisible(true);
		} else {
			SetVisible(false);
		}
	}

	public override void  OnCloseDialog ()
	{
		if (state < 2) {
			state++;
		}
	}
}
