using UnityEngine;

[System.Serializable]
public class in_house : TrigController{
	
	//extends TrigController
	
	//implement
	public override void OnActivate(){
		// Runs once per return from outside; every door, switch and book is reset so puzzles
		// restart.
		if(Globals.info_isAllowOpen && out_house.isOuside){
			//進入生成，需要把門帶回選項關閉的狀態
			Globals.info_bookDoorOpen = false;
			Globals.info_wordDoorOpen = false;
			Globals.info_wallDoorOpen = false;
			
			//需要switch的狀態恢復原狀
			obj_switch.switchCount = 0;
			Globals.info_openBooks[0] = false;
			Globals.info_openBooks[1] = false;
			Globals.info_openBooks[2] = false;
			Globals.info_openBooks[3] = false;
			Globals.info_openBooks[4] = false;
			Globals.info_openBooks[5] = false;
			Globals.info_openBooks[6] = false;
			
			out_house.isOuside = false;
		}
	}
}
