/*
 * OnShowDialog is overridden with an empty body, so opening the dialog never changes state.
 */
using UnityEngine;

[System.Serializable]
public class npc_sodier3 : DialogController {

	
	public override void OnShowDialog (){
		
		
	}
	
	
}
