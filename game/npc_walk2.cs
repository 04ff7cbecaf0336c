/*
 * Each close picks the next line from the clock, so states cycle over 0 to 2. Example: cSecond =
 * 47 gives state 2.
 */
using UnityEngine;

[System.Serializable]
public class npc_walk2 : DialogController {

	public override void OnCloseDialog (){
		state = Globals.cSecond % 3;
	}
}
