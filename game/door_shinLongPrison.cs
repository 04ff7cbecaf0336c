/*
 * Drives a prison door dialog from Globals story flags and the hour. OnShowDialog picks a state,
 * and OnCloseDialog applies that state's effect on the shinLongBlock object and the flags.
 */
using UnityEngine;

[System.Serializable]
public class door_shinLongPrison : TrigDialogController {
	public GameObject shinLongBlock;
	
	public override void Update () {
		base.Update ();
		// While the guard is away and the block is active, the dialog is forced every frame until
		// closing it in state 4 deactivates the block.
		if (Globals.info_prisonGuardAway && shinLongBlock.active)
			showDialog();
	}
	
	public override void activate(){
		if (!Globals.info_prisonGuardAway)
			base.activate();
	}
	
	public override void OnShowDialog(){
		if(Globals.info_poorTellPaperLoc){
			if(!Globals.info_confirmPrisonLoc)
				state = 0;
			else{
				// Hours 21 to 23 inclusive give states 4, 1 or 3; any other hour gives 1.
				if(Globals.cHour <= 23 && Globals.cHour >= 21){
					if(Globals.info_prisonGuardAway)
						state = 4;
					else if(Globals.info_shinLongKicked)
						state = 1;
					else
						state = 3;
				}
				else
					state = 1;
			}
		}
		else
			state = 2;
	}
	
	public override void OnCloseDialog(){
		if(state == 0){//state 0 = 1st time open
			Globals.info_confirmPrisonLoc = true;
			shinLongBlock.active = true;
		}
		else if(state == 4){//state 4 = can use window
			shinLongBlock.active = false;
			Globals.info_shinLongKicked = false;
		}
		else
			shinLongBlock.active = true;
	}
}
