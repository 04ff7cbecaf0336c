/*
 * An NPC whose dialog state, auto-activation and visibility are kept in PlayerPrefs and written by
 * saveState after every dialog close. The closes advance 0 to 4 (walk), 1 to 2 (back to the room,
 * gold pin granted) and 2 to 5 (walk again). Waypoints drive each walk. In state 4, point 0 opens
 * the book door and point 9 stops the walk and sets state 1. Point 10 in any state unfreezes the
 * player, sets info_isAllowOpen and saves.
 */
using UnityEngine;

[System.Serializable]
public class npc_gaoFu : DialogController {
	
	public Vector3 originalPos;
	
	public Transform roomPos;
	public Transform shortCut;
	
	private int firstTime = 0;
	
	public override void  Awake (){
		if(PlayerPrefs.HasKey("gaofu_state"))
			state = PlayerPrefs.GetInt("gaofu_state");
		else
			firstTime++;
		
		if(PlayerPrefs.HasKey("gaofu_activate"))
			isAutoActivate = PlayerPrefsX.GetBool("gaofu_activate");
		else
			firstTime++;
		
		if(PlayerPrefs.HasKey("gaofu_visible"))
			isVisible = PlayerPrefsX.GetBool("gaofu_visible");
		else
			firstTime++;
		
		// firstTime reaches 3 only when all three keys are missing.
		if(firstTime == 3)
			Globals.SaveGame();
		
	}
	
	public override void  saveState (){
		PlayerPrefs.SetInt("gaofu_state", state);
		PlayerPrefsX.SetBool("gaofu_activate", isAutoActivate);
		PlayerPrefsX.SetBool("gaofu_visible", isVisible);
	}
	
	public override void  Start (){
		originalPos = transform.position;
		base.Start();
	}
		
	public override void  Update (){
		// Visibility is recomputed here every frame before base.Update, so it follows
		// info_isAllowOpen.
		if(Globals.info_isAllowOpen)
			isVisible = false;
		else
			isVisible = true;
		
		// State 5 waits for info_event003, then moves to state 3.
		if(state == 5 && Globals.info_event003){
			isVisible = true;
			state = 3;
		}
		base.Update();
	}
	
	public override void  activate (){
		// No dialog while the NPC is walking in state 4.
		if(state == 4)
			return;
		base.activate();
	}
	
	public override void OnShowDialog (){
		
	}
	
	public override void  OnReachWayPoint (int ptn){
		Globals.DBG("OnReachWayPoint: " + ptn);
		if(ptn == 10){
			Globals.freezeTheOne = false; 
			Globals.noSave = false;
			
			Globals.info_isAllowOpen = true;
			Globals.SaveGame();
			isVisible = false;
		}else if(state == 4){
			if(ptn == 9)
			{
				isAutoActivate = true;
				animation.CrossFade("gaofu_idle");
				state = 1;
				isMoving = false;
			}
			if(ptn == 0){
				Globals.info_bookDoorOpen = true;
				isFacing = false;
			}
			
		}  
	}
	
	public override void OnCloseDialog (){
		
		switch(state){
		case 0:
			Globals.noSave = true;
			isAutoActivate = false;
			isMoving = true;
			Globals.tool_china = false;
			
			animation.CrossFade("gaofu_walk");
			state = 4;
			break;
		case 1:
			Globals.tool_bangle = false;
			Globals.tool_china = false;

			Globals.info_bookDoorOpen = false;
			transform.position = originalPos;
			Globals.SetNewPosition1Fade(roomPos.position, -120, false);
			// The gold pin is granted half a second after the fade starts.
			this.Invoke("Set_tool_goldPin", 0.5f);
			isFacing = true;
			
			state = 2;
		
			
			break;
		case 2:
			animation.CrossFade("gaofu_walk");
			isMoving = true;
			Globals.freezeTheOne = true; 
			
			state = 5;
			break;
		case 3:
			isVisible = false;
			break;
		}
		saveState();
	}
	
	public  void Set_tool_goldPin ()
	{
		Globals.tool_goldPin = true;
	}
}
