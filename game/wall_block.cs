/*
 * A wall that is visible and solid until info_isAllowOpen is set, and is then hidden with its
 * collider off.
 */
using UnityEngine;

[System.Serializable]
public class wall_block : ObjController {
	
	public override void Update (){
		isVisible = !Globals.info_isAllowOpen;
		collider.enabled = isVisible;
		base.Update();
	}
}
