using UnityEngine;


[System.Serializable]


public class npc_walk : DialogController {
	
	
	public override void OnShowDialog(){
		
	}
	
	

	
	
	
	
	public override void OnCloseDialog(){
	
		if(state == 0)
			Globals.info_bridgeGoods = true;
		else if(state == 1)
			Globals.info_dockPepper = true;
		
		// Increments and wraps, so state 2 becomes 0.
		state = ++state % 3;
		
	}
	
	public override void Update () {
		
		if(Globals.playerRegion == 0)
			myActive = true;
		else 
			myActive = false;

		base.Update();
	
	}
	
	
}
