/*
 * Bill piece in region 2, visible while Globals.bill1 is set. Closing state 0 freezes the player,
 * blocks saving, activates oneCam, switches to its camera for the puzzle and hides the piece.
 */
using UnityEngine;


[System.Serializable]

public class tool_bill1 : DialogController {


	public GameObject oneCam, piece;

	public override void Update () {
		
		//show only once when invisible
		SetVisible(Globals.bill1);
		
		if(Globals.playerRegion == 2)
			myActive = true;
		else 
			myActive = false;
		
		base.Update();
		
		
	}

	public override void  OnCloseDialog(){
		
		if(state == 0)
		{	
			Globals.game_puzzle_show = true;
			Globals.noSave = true;
			Globals.freezeTheOne = true;
			oneCam.SetActiveRecursively(true);
			Globals.switchCam(oneCam.camera, true);
			
			//piece disappears in puzzle
			Globals.bill1 = false;
		}
		
	}

}
