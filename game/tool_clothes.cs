using UnityEngine;


[System.Serializable]
//ask for black dress

public class tool_clothes : DialogController {

	public override void Update () {
		
		//show only once when invisible
		// The clothes are hidden once taken.
		if(Globals.tool_liter)
			SetVisible(false);
		else
			SetVisible(true);
		
		base.Update();
		
		
	}

	
	public override void OnShowDialog(){
		
		// When the clothes are already taken, state keeps its previous value.
		if(!Globals.tool_liter)
			state = 0;
	}
	
	
	public override void OnCloseDialog(){
		
		switch(state){
			
		case 0:
			Globals.tool_liter = true;
			Globals.SaveGame();
			break;
		}
		
		
		
	}
	
	
}
