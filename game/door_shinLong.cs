/*
 * Door that opens its dialog whenever it is activated.
 */
using UnityEngine;


[System.Serializable]

public class door_shinLong : TrigDialogController {
	
	
	public override void OnActivate(){
		showDialog();
	}
	
	

	
}
