/*
 * Activating this trigger switches off the treasure flag in Globals.
 */
using UnityEngine;

[System.Serializable]
public class door_treasure : TrigController {
	
	public override void OnActivate () {
		Globals.game_treasureOn = false;
	}
}
