/*
 * Runs a prison guard who leaves his post when info_wineBottleBroken is set during hours 21 to 23.
 * He walks back at waypoint 2, which clears the guard-away and no-save flags and, the first time,
 * moves the player to a fixed spot.
 */
using UnityEngine;

[System.Serializable]
public class npc_trade1 : NpcController {

	public override void OnReachWayPoint (int ptn){
		
		if (ptn == 3){
			isMoving = false;
			animation.CrossFade("trade1_idle");
		}else if (ptn == 1){
			travelSpeed = 0.3f;
		}else if (ptn == 2){
			Globals.info_prisonGuardAway = false;
			Globals.noSave = false;
			if (!Globals.info_shinLongKicked){
				Globals.SetNewPosition1Fade(new Vector3(12.57213f,1.6f,-6.360148f),90,false);
				Globals.info_shinLongKicked = true;	
			} 
		}
	}
	
	public override void Update (){
		base.Update();
		
		if (!isMoving && Globals.info_wineBottleBroken && !Globals.info_shinLongStory){
			
			// The flag is consumed even outside the hour window, so a broken bottle at other hours
			// sends no one away.
			Globals.info_wineBottleBroken = false;
			if (Globals.cHour <=23 && Globals.cHour >=21){
				
				Globals.info_prisonGuardAway = true;
				Globals.noSave = true;
				
				if (Globals.soundSW && audio && npcSnd) audio.PlayOneShot(npcSnd);
				
				animation.CrossFade("trade1_walk");
				isMoving = true;
			}
			
			
		}
		
		
	}
	
}
