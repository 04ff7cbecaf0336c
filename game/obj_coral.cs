/*
 * A coral dialog that opens only while game_coral is 0. Closing it sets game_coral to 3, which
 * lets the pieces be dragged.
 */
using UnityEngine;

[System.Serializable]
public class obj_coral : DialogController {
	
	public override void  activate (){
		Globals.DBG("Coral activated");
		if(Globals.game_coral == 0)
			base.activate();
	}
	
	public override void OnCloseDialog (){
		Globals.game_coral = 3;
	}
	
	// Update is called once per frame
	public override void  Update (){
		base.Update();
	}
}
