/*
 * Slides the wall along z toward -1.5 once Globals.info_wallDoorOpen is set, and snaps it back to
 * its start z while the flag is false. The wall sets that flag itself when opening is allowed and
 * obj_switch.switchCount is exactly 3. Later count changes leave the flag set.
 */
using UnityEngine;

[System.Serializable]
public class door_wall : ObjController{
	
	private Vector3 originalPos;
	private float Xmove = 0;//紀錄z軸移動多少距離
	private float targetXmove = -1.5f;//到達目標的z軸距離
	private float openXmove = -1.5f;
	
	//extends ObjController
	public override void Start(){
		originalPos = transform.position;
		base.Start();
	}
	
	public override void Update(){
		
		if(Globals.info_isAllowOpen && obj_switch.switchCount==3)
			Globals.info_wallDoorOpen = true;
		
		if(Globals.info_wallDoorOpen){
			//這堵牆要打開了！
			targetXmove = openXmove;
		}
		else{
			targetXmove = 0;
			Xmove = 0;
			transform.position = new Vector3(transform.position.x, transform.position.y, originalPos.z);//回到原位
		}
		if(Xmove != targetXmove){
			// Covers 1% of the remaining gap per frame, so the first step is -0.015.
			Xmove += (targetXmove - Xmove) * 0.01f;
			transform.position = new Vector3(transform.position.x, transform.position.y, originalPos.z+Xmove);	
		}
		
		base.Update();
	}
	
	
	//implement!
	public override void OnActivate(){
		
	}
	
}
