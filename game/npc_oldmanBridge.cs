/*
 * Old man's line depends on the hour: state 0 at 18, otherwise 1.
 */
using UnityEngine;


[System.Serializable]

public class npc_oldmanBridge : DialogController {
	
	
	
	public override void OnShowDialog(){
		if(Globals.cHour == 18) state = 0;
		else state = 1;
	}
	
}
