/*
 * Shows a dialog only once: the object hides at start if the dialog was already seen, and closing
 * it records that, saves the game and hides the object.
 */
using UnityEngine;

[System.Serializable]
public class firstTime : TrigDialogController{
	
	//extends TrigController
	public override void Start(){
		base.Start();
		gameObject.active = !Globals.info_gaochiuFristTime;
	}
	
	//overrided methods
	public override void OnCloseDialog(){
		Globals.info_gaochiuFristTime = true;
		Globals.SaveGame();
		gameObject.active = false;
	}
}
