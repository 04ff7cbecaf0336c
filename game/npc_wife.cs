using UnityEngine;


[System.Serializable]

public class npc_wife : DialogController {

	
	public override void OnShowDialog(){
	//text that emphasize matter
		if(Globals.info_loveLetter == 1)
			state = 1;
		else 
			state = 0;
		
	}
	
	
	public override void OnCloseDialog(){
		
		// A second visit with the letter turns it into a rejected letter and sets loveLetter to 2,
		// which soldier 7 then reads.
		if(state == 1){
			Globals.info_loveLetter = 2;
			Globals.tool_loveLetterSend = false;
			Globals.tool_loveLetterRejected = true;
		}
		
		//after the first talked, flag it ,need to show letter in post-office to pass wardeng
		else
			Globals.info_wifeTalked = true;
	}
	
	
}
