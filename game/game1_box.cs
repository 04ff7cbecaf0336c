/*
 * Cloth box active only in region 1 and visible only while clothes are needed; closing its dialog
 * grants the item fixed by clothID and deactivates the box.
 */
using UnityEngine;

[System.Serializable]
public class game1_box : DialogController {

int clothID=-1;


override
	public void Start () {
	base.Start();
	
	// The first box started while the liter is not owned gets ID 0 and sets the global flag so
	// later boxes do not; others draw 1 to 14, because the integer upper bound is exclusive.
	if(!Globals.tool_liter && !Globals.game_avatar_literGenerated ){
		clothID=0;
		Globals.game_avatar_literGenerated=true;
	}else
		clothID = Random.Range(1,15);		
}
override
	public void Update () {
		if (Globals.playerRegion==1)
			myActive=true;
		else
			myActive=false;
	SetVisible(Globals.info_clothNeed);
	
	
	
	base.Update();
}

override
	public void OnActivate( ) {	
	animation.Play();	
}
override
	public void OnShowDialog ()  {
	state=clothID;
}

	override
	public void OnCloseDialog ()  {
	// ID 0 gives the liter plus a shirt, 1 to 7 give a shirt, and 8 to 14 give pants; for example,
	// ID 9 adds one pants.
	if (state==0){
		Globals.tool_liter=true;
		Globals.tool_shirts++;
	}else if (state<=7){
		Globals.tool_shirts++;
	}else{
		Globals.tool_pants++;
	}
	SetVisible(false);
	this.gameObject.active=false;
}

}// end class
