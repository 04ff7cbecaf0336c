/*
 * Runs a box that grants tool_bangle and tool_hintPaper and saves on close. State 0 or 1 depends
 * on info_poorInformBox, and state 2 applies once the hint paper is held.
 */
using UnityEngine;

[System.Serializable]
public class obj_treasureBox : DialogController {


	public override void OnShowDialog (){
		if (Globals.info_poorInformBox && !Globals.tool_hintPaper){
			state = 0;
		}else if (!Globals.info_poorInformBox && !Globals.tool_hintPaper){
			state = 1;
		}else state = 2;
	}

	public override void OnCloseDialog ()
	{
		if (state<2){
			Globals.tool_bangle = true;
			Globals.tool_hintPaper = true;
			Globals.SaveGame();
		}
	}
	
}
