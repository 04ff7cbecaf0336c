using UnityEngine;

[System.Serializable]
public class obj_treasurebox : ObjController {
	
	// Update is called once per frame
	public override void  Update (){
		// Hidden once the gold pin has been collected.
		if(Globals.tool_goldPin)
			isVisible = false;
		else
			isVisible = true;
		base.Update();
	}
}
