/*
 * Scripts an escort of liao together with gaoFuObj and gaoservantObj. Start hides all three, and
 * Update shows them once Lee has been met, the bangle is complete, the treasure game is off and
 * the bribe has not happened. Dialog state 0 starts the walk, and the waypoints change speed,
 * start the servant walking and finally hide everything. activate is overridden so that triggers
 * during the walk pick state 1 (the bribe) or state 2 (a push back to a bounce point).
 */
using UnityEngine;

[System.Serializable]
public class npc_liao1 : DialogController {

	private bool started;
	private int atWPT;
	public Transform[] bouncePT;
	public NpcController gaoFuObj;
	public NpcController gaoservantObj;
	public GameObject gaoServant;
	
	public npc_liao1(){
		// The value -1 means no waypoint has been reached yet, so the atWPT check in activate
		// fails until waypoint 1.
		atWPT = -1;
	}
	
	public override void Start (){
		base.Start();
		
		//hide for app restart
		SetVisible(false);
		gaoFuObj.SetVisible(false);
		gaoservantObj.SetVisible(false);
		
	}
	
	public override void OnReachWayPoint (int ptn){
		atWPT = ptn;
		
		// 2nd stop
		if (ptn == 1){
			isMoving = false;
			animation.CrossFade("liao_idle");
			activate();
		}else if (ptn == 2){
			travelSpeed = 1;
			gaoservantObj.isMoving = true;
			animation.CrossFade("liao_walk");
			gaoServant.animation.CrossFade("gaoservant1_walk");
		} else if (ptn == 3){
			isAutoActivate = false;
		} else if (ptn == 4){
			gaoservantObj.SetVisible(false);
			gaoFuObj.SetVisible(false);
			// Deactivating the whole object ends the sequence, after the companions have been
			// hidden.
			gameObject.SetActiveRecursively(false);
		}
	}

	
	public override void Update (){
			base.Update();
			
			if (!isVisible && Globals.info_meetLee1st && Globals.tool_bangleComplete && !Globals.game_treasureOn && !Globals.info_gaofuBribeLiao){
				this.SetVisible(true);
			    animation.CrossFade("liao_idle");
				gaoFuObj.SetVisible(true);
				gaoservantObj.SetVisible(true);
				
			}
			    
	}
	
	public override void activate (){
			//override to disable trigger in waypoint
			if (isMoving){
		
				// State 1 is offered only while heading for waypoint index 2 with no bribe made.
				// base.activate is skipped while another dialog is open.
				if(targetIndex == 2 && !Globals.info_gaofuBribeLiao ) {
					
					state = 1; //at poort
				}else{
					
					state = 2;
				}
				
				if (!Globals.onDialog) base.activate();
			}else if (!started){
				//is start dialog
				state = 0;	
				base.activate();
			}else if (atWPT == 1){
				state = 3;
				base.activate();
			}			
	}
	
	
	
	public override void OnCloseDialog (){
		if (state == 0){ 
		    started = true;
		    isMoving = true;
		    animation.CrossFade("liao_walk");
		}else if (state == 1){
		   travelSpeed = 1;
		   Globals.info_gaofuBribeLiao = true;
		}else if (state == 2){
			//bounce back for avoid killing
			var posX = transform.position.x;
			int bounceTo;
			// The bounce point is chosen by x. Example: x = 80 is past 76.5 but under 87, giving
			// bouncePT[1].
			if (posX < 76.5f){
				bounceTo = 0;
			}else if (posX < 87.0f){
				bounceTo = 1;
			}else{
				bounceTo = 2;
			}
			
			isAutoActivate = false;
			// The facing angle is atan2 of this NPC's x and z in the bounce point's local space,
			// converted to degrees.
			var t= bouncePT[bounceTo].InverseTransformPoint(transform.position);
			var angle = Mathf.Atan2(t.x, t.z)*Mathf.Rad2Deg;
			Globals.SetNewPosition1Fade(bouncePT[bounceTo].position,angle,false);
			
			// Auto activation stays off until resumeAct runs one second later.
			Invoke("resumeAct",1);
			
		}else if (state == 3){
			// After the last talk at waypoint 1, the walk resumes at speed 0.01.
			travelSpeed = 0.01f;
		    isMoving = true;
		}
	}
	
	private void resumeAct(){
		isAutoActivate = true;
	}
	
}
