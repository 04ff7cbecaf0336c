/*
 * A mirror object whose per-frame logic is entirely the base ObjDialogController.Update.
 */
using UnityEngine;

[System.Serializable]
public class obj_mirror : ObjDialogController {
	
	public override void  Update (){
		base.Update();
		
	}
}
