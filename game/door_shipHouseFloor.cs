/*
 * Trigger used from any region other than 1: it sets the night ambient light, then either blocks
 * with a dialog, shows a pepper dialog before entering, or enters region 1 at once.
 */
using UnityEngine;

[System.Serializable]
public class door_shipHouseFloor : TrigDialogController {

public GameObject shipCam;

public GameObject shipInterior;
public GameObject shipGame1Objs;

public Color nightAmbientLightColor;
	override
public void activate () {
	
	if (Globals.playerRegion!=1 ) {
			RenderSettings.ambientLight=nightAmbientLightColor;
		// Without the lamp lit, state 0 is shown, and closing it pushes the hero back to a fixed
		// position.
		if( !Globals.game_avatar_lampON ){
			state=0;		
		}else if (Globals.info_dockPepper && !Globals.tool_pepper && !Globals.info_hamGet && Globals.info_meatNeedPepper){
			state=1;		
		}else {
			// Returns before base.activate, so no dialog opens and the object swaps in
			// OnCloseDialog do not run.
			Globals.playerRegion=1;	
			return;	
		}
		base.activate();
	}
}
override
	public void OnCloseDialog () {
	if (state==0) {
		heroTransform.position=new Vector3(-85,1.6f,19.67081f);		
	}else {
		Globals.playerRegion=1;	
		// Entering through the dialog hides the interior and game objects and enables the ship
		// camera.
		shipInterior.SetActiveRecursively(false);
		shipGame1Objs.SetActiveRecursively(false);
		shipCam.active=true;
	}
}
	
}
