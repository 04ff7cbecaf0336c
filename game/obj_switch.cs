/*
 * A toggle switch. While info_isAllowOpen is set, activating it flips its state and adjusts
 * switchCount, which all switches share. Update plays switch_on or switch_off only when the state
 * changes.
 */
using UnityEngine;

[System.Serializable]
public class obj_switch : ObjController {
	
	public static int switchCount;
	private bool isFound = false;
	private bool tmpFound = false;
	
	public int item_id;
	
	
	public override void  Update (){
		// Forces the switch off while the wall door is closed and no switches are counted.
		if(!Globals.info_wallDoorOpen && switchCount == 0)
			isFound = false;
		
		if(tmpFound != isFound){
			tmpFound = isFound;
			if(tmpFound){
				animation.Play("switch_on");
			}else{
				animation.Play("switch_off");
			}
		}
		
		base.Update();
	}
	
	public override void OnActivate (){
		if(Globals.info_isAllowOpen){
			isFound = !isFound;
			if(isFound)
				switchCount++;
			else
				switchCount--;
			return;
		}
	}
}
