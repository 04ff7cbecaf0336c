/*
 * NPC hidden once info_soccerPlayed is set; this class never sets isVisible back to true.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class eastRoomC_maid : NpcController
{
	public eastRoomC_maid ()
	{
	}

	public virtual void  Update ()
	{
		
		if (Globals.info_soccerPlayed) {
			isVisible = false;
		}
		
		base.Update();
	}
}
