/*
 * Soldier dialog driven by dress, the love letter stage and the hour. While dress is 0 it gives
 * hint state 0 or 1. After the wife talk it gives letter states 4–6 until the stage reaches 3.
 * Otherwise it shows 2 by day and 3 from 18:00 until before 6:00.
 */
using UnityEngine;


[System.Serializable]
//ask for black dress

public class npc_sodier7_Dialog : DialogController {
	
	public override void Update () {
		
		if(Globals.playerRegion == 0)
			myActive = true;
		else 
			myActive = false;

		base.Update();
		
		
	}

	
	
	/// <summary>
	/// Reaching a waypoint re-enables auto activation only while state is below 2.
	/// </summary>
	public override void OnReachWayPoint(int ptn){
		if(state < 2)
			isAutoActivate = true;
	}
	
	
	public override void OnShowDialog(){
		
		
		if(Globals.dress == 0){
			
			if(Globals.tool_liter)
				state = 1;
			else
				state = 0;
		}
		
		else if(Globals.info_wifeTalked && Globals.info_loveLetter < 3)
		{
			if(Globals.info_loveLetter == 0)
				state = 4;
			else if(Globals.info_loveLetter == 1)
				state = 5;
			else if(Globals.info_loveLetter == 2)
				state = 6;
		}
		
		else {
			
			int h = Globals.cHour;
			if(h < 6 || h >= 18)
				state = 3;
			else state = 2;
			
		}
	}
	
	
	/// <summary>
	/// State 4 adds 2000 money and moves the letter stage to 1. State 6 moves it to 3.
	/// </summary>
	public override void OnCloseDialog(){
		
		//after first talked, keep it non automatic
		isAutoActivate = false;
		
		if(state == 0){
			Globals.info_clothNeed = true; //hint
		}
		
		else if(state == 4){
			Globals.info_loveLetter = 1;
			Globals.money += 2000;
			
			Globals.tool_loveLetterSend = true;
			Globals.SaveGame();
		}
		
		else if(state == 6){
			Globals.info_loveLetter = 3;//able to pass again
			Globals.tool_loveLetterRejected = false;
			Globals.SaveGame();
		}
		
	}
	
	
}
