using UnityEngine;


[System.Serializable]

public class tool_coin : DialogController {


	public override void Start(){
		base.Start(); 
		
		//already had picked flag, pick already 
		if(Globals.info_bridgeGoldPicked)
			gameObject.SetActiveRecursively(false);
		
	}


	public override void Update () {
		
		//show only once when invisible
		SetVisible(Globals.info_bridgeGoods);
		
		base.Update();
		
		
	}

	public override void  OnCloseDialog(){
		
		
		// Each close adds 500. The object is then deactivated, so the coin pays out only once.
		Globals.money+=500;
		Globals.info_bridgeGoldPicked = true;
		
		Globals.SaveGame();
		
		gameObject.SetActiveRecursively(false);
	}

}
