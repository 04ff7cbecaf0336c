/*
 * After the first conversation closes, state stays fixed at 1 for every later talk.
 */
using UnityEngine;

[System.Serializable]
public class npc_iron2 : DialogController {

	public override void OnCloseDialog (){
		state = 1;
	}
}
