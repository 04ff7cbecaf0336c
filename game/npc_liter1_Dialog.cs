/*
 * NPC usable only in region 2, with three dialog states: a first chat, a news dialog once the
 * puzzle is solved, and a later line. After the news is told, leaving region 2 disables the
 * object.
 */
using UnityEngine;

[System.Serializable]
public class npc_liter1_Dialog : DialogController {

/// <summary>
/// Static, so it is shared by all instances and lasts as long as the process rather than the
/// object.
/// </summary>
public static bool initChat;

override
	public void OnShowDialog () {
	if (initChat && !Globals.info_literInformTellAboutChang && Globals.game_puzzle)
		state=1;
	else if (Globals.info_literInformTellAboutChang)
		state=2;
	else
		state=0;
}

override
	public void OnCloseDialog () {
	if (state==0)
		initChat=true;
	else if (state==1)
		Globals.info_literInformTellAboutChang=true;
}

override
	public void activate () {
	if (Globals.playerRegion==2)
		base.activate();
}

override
	public void Update () {
	if (Globals.playerRegion==2) {
		myActive=true;
	}else {
		myActive=false;
		if (Globals.info_literInformTellAboutChang)
			this.gameObject.SetActiveRecursively(false);
	}
	base.Update();
}
}
