/*
 * Closing this dialog records the story, moves the player once before the first kick, and recalls
 * the guard.
 */
using UnityEngine;

[System.Serializable]
public class door_shinLongWindow : DialogController {
	
	public override void OnCloseDialog () {
		Globals.info_shinLongStory = true;
		if(!Globals.info_shinLongKicked)
			Globals.SetNewPosition1Fade(new Vector3(12.57213f, 1.6f, -6.360148f), 90f, false);
		Globals.info_shinLongKicked = true;
		Globals.info_prisonGuardAway = false;
	}
}
