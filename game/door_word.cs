/*
 * Slides along z toward 1.2 while Globals.info_wordDoorOpen is set, and snaps back to the start z
 * otherwise. Activating the object sets that flag, but only while Globals.info_isAllowOpen is
 * true.
 */
using UnityEngine;

[System.Serializable]
public class door_word : ObjController{
	
	private Vector3 originalPos;
	private float Xmove = 0;//紀錄z軸移動多少距離
	private float targetXmove = 1.2f;//到達目標的z軸距離
	private float openXmove = 1.2f;
	
	//extends ObjController
	public override void Start(){
		originalPos = transform.position;
		base.Start();
	}
	
	public override void Update(){
		if(Globals.info_wordDoorOpen){
			//這堵牆要打開了！
			targetXmove = openXmove;
		}
		else{
			targetXmove = 0;
			Xmove = 0;
			transform.position = new Vector3(transform.position.x, transform.position.y, originalPos.z);//回到原位
		}
		if(Xmove != targetXmove){
			// Covers 10% of the gap per frame: the first step is 0.12, so this door opens faster
			// than the book and wall doors.
			Xmove += (targetXmove - Xmove) * 0.1f;
			transform.position = new Vector3(transform.position.x, transform.position.y, originalPos.z+Xmove);	
		}
		base.Update();
	}
	
	//implement!
	public override void OnActivate(){
		if(Globals.info_isAllowOpen)
			Globals.info_wordDoorOpen = true;
		
	}
}
