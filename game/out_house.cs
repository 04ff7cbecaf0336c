/*
 * A trigger that sets the static isOuside flag on activation; nothing here clears it.
 */
using UnityEngine;

[System.Serializable]
public class out_house : TrigController {
	
	public static bool isOuside = false;
	
	public override void  OnActivate (){
		isOuside = true;
	}
	
}
