/*
 * Slides the door along x, easing from its starting position toward a 1.7 offset while
 * Globals.info_bookDoorOpen is set and snapping back when the flag clears. Each frame it also
 * turns a released mouse click (when Globals.isKBD) or each ended touch (otherwise) into a
 * raycast, and calls activate on any hit object tagged book.
 */
using UnityEngine;

[System.Serializable]
public class door_book : ObjController{
	
	private Vector3 originalPos;
	private float Xmove = 0;//紀錄x軸移動多少距離
	private float targetXmove = 1.7f;//到達目標的x軸距離
	private float openXmove = 1.7f;
	
	//extends ObjController
	public override void Start(){
		originalPos = transform.position;
		base.Start();
	}
	
	public override void Update(){
		if(Globals.info_bookDoorOpen){
			//這堵牆要打開了！
			targetXmove = openXmove;
		}
		else{
			targetXmove = 0;
			// Clearing Xmove together with the target makes the check below false, so a closed
			// door stays at its start x.
			Xmove = 0;
			transform.position = new Vector3(originalPos.x, transform.position.y, transform.position.z);//回到原位
		}
		if(Xmove != targetXmove){
			// Each frame covers 2% of the remaining gap. From 0 toward 1.7 the first step gives
			// 0.034 and the next 0.067, so the door slows as it nears the target.
			Xmove += (targetXmove - Xmove) * 0.02f;
			transform.position = new Vector3(originalPos.x+Xmove, transform.position.y, transform.position.z);	
		}
		
		//find touch point
		RaycastHit hit = new RaycastHit();
		obj_book book = null;
		if(Globals.isKBD){//	在小屋裡：		
			// The door's own collider is switched off around the cast so the ray cannot end on the
			// door itself.
			if(Input.GetMouseButtonUp(0)){//點擊發生，抬起放開手指
				//指定觸發範圍：僅限這個物件
				collider.enabled = false;
				//將點擊位置生成為射線，並且發射出去（發射出去時，點碰到的物件會被回傳）
				if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)){
					if(hit.transform.tag=="book"){
						// Assumes every object tagged book carries obj_book; otherwise book is
						// null.
						book = (obj_book)hit.transform.GetComponent("obj_book");
						book.activate();
					}
				}
				collider.enabled = true;
			}
		}else{//	在戶外：
			for(int i = 0; i < Input.touchCount; ++i){
				if(Input.GetTouch(i).phase == TouchPhase.Ended){
					//指定觸發範圍：僅限這個物件
					collider.enabled = false;
					//將點擊位置生成為射線，並且發射出去（發射出去時，點碰到的物件會被回傳）
					Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
					if(Physics.Raycast(ray, out hit)){
						if(hit.transform.tag=="book"){
							book = (obj_book)hit.transform.GetComponent("obj_book");
							book.activate();
						}
					}
					collider.enabled = true;
				}
			}
		}
	}
}
