using UnityEngine;


[System.Serializable]

public class tool_drawing : DialogController {


	public override void Start(){
		base.Start(); 
		
		//already had picked flag, pick already 
		if(Globals.info_drawingUnderCorpse)
			state = 1;
		
	}
	public override void  OnCloseDialog(){
		
		//set flag
		Globals.info_drawingUnderCorpse = true;
		
		
		Globals.tool_mark = true;
		
		Globals.SaveGame();
		
		// Once picked, the item shows state 1 from then on.
		if(state == 0)
			state=1;
	}

}
