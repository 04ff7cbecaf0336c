/*
 * Note whose dialog switches to state 1 once it is closed.
 */
using UnityEngine;


[System.Serializable]

public class obj_note : DialogController {

	
	public override void OnCloseDialog(){
		state = 1;
	}
	
}
