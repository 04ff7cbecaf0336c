/*
 * A report NPC that tracks, in reportState, which of four findings have been reported: map,
 * letter, event003 and gold pin. Closing state 0 queues each found but unreported item as states 1
 * to 4 and plays them in order. After the last one, it goes to state 7 (win) if all four are
 * reported, and to 5 or 6 if not.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class npc_shin : DialogController {
	
	private Array prepareStates;
	
	private bool[] reportState = new bool[4];
	private int lastIdx;
	
	public override void  Start (){
		base.Start();
		if(PlayerPrefs.HasKey("reportState"))
			reportState = PlayerPrefsX.GetBoolArray("reportState");
	}
	
	public override void OnCloseDialog (){
		switch(state){
		case 0:
			prepareStates = new Array();
			if(Globals.tool_map && reportState[0] == false)
				prepareStates.Push(1);
			if(Globals.tool_letter && reportState[1] == false)
				prepareStates.Push(2);
			if(Globals.info_event003 && reportState[2] == false)
				prepareStates.Push(3);
			if(Globals.tool_goldPin && reportState[3] == false)
				prepareStates.Push(4);
			if(prepareStates.length == 0){
				// With nothing queued, all reported leads to 7, and otherwise to 9, which closes
				// into 6.
				if(reportState[0] && reportState[1] && reportState[2] && reportState[3])
					state = 7;
				else
					state = 9;
			}else{
				// For example, with the map and gold pin found, the queue is [1,4]. Closing 1
				// moves to 4, and closing 4 gives 6, because 4 > 2.
				state = (int)prepareStates[0];
				lastIdx = 0;
				reportState[state-1] = true;
			}
			isAutoActivate = true;
			break;
		case 1: case 2: case 3: case 4:
			reportState[state-1] = true;
			if(prepareStates.length - lastIdx <= 1){
				if(reportState[0] && reportState[1] && reportState[2] && reportState[3])
					state = 7;
				else
					state = (state > 2 ? 6 : 5);
			}else{
				state = (int)prepareStates[++lastIdx];
			}
			// Saved after each report, so progress survives a restart.
			PlayerPrefsX.SetBoolArray("reportState", reportState);
			break;
		
		case 5: case 6:
			state = 0;
			isAutoActivate = false;
			break;
		case 7:
			Globals.noSave = true;
			isAutoActivate = false;
			Globals.win = true;
			Globals.SwitchScene2( Globals.s_End);
			break;
		case 9:
			state = 6;
			break;
		}
	}
}
