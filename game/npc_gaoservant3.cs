/*
 * Scripts the gaoservant3 walk. While info_herbTalking is set and the player has no cinnamon, this
 * NPC walks its waypoints and stops at waypoint 3 to force a dialog that sets
 * info_herbHearGaoPass. It then walks on and halts at waypoint 5. If that flag is already set,
 * Awake places it directly at waypoint 5.
 */
using UnityEngine;

[System.Serializable]
public class npc_gaoservant3 : DialogController {

	public override void Update (){
		
		base.Update();
		
		// offWork stops this NPC's own per-frame behaviour.
		if (offWork) return;
		if (!Globals.tool_cinnamon && !Globals.info_herbHearGaoPass && Globals.info_herbTalking){
			animation.CrossFade("gaoservant3_walk");
			isMoving = true;
		}
		
	}
	
	public override void Awake (){
	    
	    if (Globals.info_herbHearGaoPass){
			//force move to end position
			var posX = targetAry[5].position.x;
			Vector3 pos = transform.position;
			pos.x = posX;
			transform.position = pos;
			var posZ = targetAry[5].position.z;
			pos = transform.position;
			pos.z = posZ;
			transform.position = pos;
			isFacing = true;
			isMoving = false;
			state = 0;
			
		}
	}
	
	public override void OnReachWayPoint (int ptn){
		if (ptn == 3 ){
			animation.CrossFade("gaoservant3_idle");
			// State 1 is set before activate, and OnShowDialog returns early for state 1, so it is
			// kept.
			state = 1;
			activate();			
		} else if (ptn == 5 ){
			isMoving = false;
			animation.CrossFade("gaoservant3_idle");
		}	
	}
	
	public override void OnShowDialog (){
		if (state == 1) return;
		
		// The generic state 0 is used while the NPC is still walking, or before the pass has been
		// heard.
		if (!Globals.info_herbHearGaoPass || isMoving){
			state = 0;
		}else if(Globals.info_herbHearGaoPass && !Globals.info_gaoPaintingTrick){
			state = 2;
		} else {
			state = 3;
		}
	}
	
	
	public override void OnCloseDialog (){
		if (state == 1){
			// Resetting to 0 sends later talks through the flag checks again.
			state = 0;
			Globals.info_herbHearGaoPass = true;
			animation.CrossFade("gaoservant3_walk");
			isFacing = true;
		}else if(state == 2){ 
			Globals.info_gaoPaintingTrick = true;
		}	
	}
	
}
