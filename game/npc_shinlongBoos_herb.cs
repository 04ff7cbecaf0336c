/*
 * Runs a one-time scene. The shinlong boss walks in while the herb boss is talking after the pass
 * news, talks at waypoint 1 and is destroyed at waypoint 3. Because activate is empty, the player
 * cannot start this dialog; it opens only from the waypoint or from Update.
 */
using UnityEngine;

[System.Serializable]
public class npc_shinlongBoos_herb : DialogController {

	private bool waitForDialog;

	public override void Start (){
		base.Start();
		// Once the event has happened, the object is removed at start.
		if (Globals.info_shinlongBossHerbalEvent) Destroy(this.gameObject);
		SetVisible(false);
	}
	
	public override void activate (){
	}

	public override void Update (){
		
		base.Update();
		
		if (offWork) return;
		
		if (!isMoving && Globals.info_afterHearGaoPass 
			&& !Globals.info_shinlongBossHerbalEvent && Globals.info_herbTalking){
			this.SetVisible(true);
			
			isMoving = true;
		}else if (isMoving && waitForDialog){
			showDialog();
		} else if (!isMoving) SetVisible(false);
		
	}
	
	public override void OnReachWayPoint (int ptn){
	
		if (ptn == 1){
			animation.CrossFade("trade_idle");
			if (Globals.onDialog) {
				waitForDialog = true;
			}else{
				showDialog();
			}
			
		}else if (ptn == 3){
			
			Destroy(this.gameObject);
			
			
		}
		
	}
	
	public override void OnCloseDialog (){
		Globals.info_shinlongBossHerbalEvent = true;
		waitForDialog = false;
		
		animation.CrossFade("trade_walk");
	}

	
}
