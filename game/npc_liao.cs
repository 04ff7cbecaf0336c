/*
 * Visible only until Globals.tool_goldPin is set; this is reapplied every frame.
 */
using UnityEngine;

[System.Serializable]
public class npc_liao : NpcController {
	
	public override void  Update (){
		if(Globals.tool_goldPin)
			isVisible = false;
		else
			isVisible = true;
		base.Update();
	}
}
