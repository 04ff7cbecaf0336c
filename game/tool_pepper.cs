using UnityEngine;


[System.Serializable]

public class tool_pepper : DialogController {


	//flash and near fade-> default of each pickable thing
	
	public override void Update () {

		
		
		//only can be seen and picked in here
		if(Globals.playerRegion != 1)	
			GameObject.Destroy(gameObject);
		
		
		//alert
		var t = Time.time * Mathf.PI;
	    // The light pulses between 1.5 and 5.5 with a two-second period.
	    var y = Mathf.Cos(t) * 2 + 3.5f;
		
		light.intensity = y ;
		

		
		base.Update();
		
	}
	
	public override void OnCloseDialog(){
		
		Globals.tool_pepper = true;
		// Also sets pepperToken alongside tool_pepper before the object is destroyed.
		Globals.pepperToken = true;
		GameObject.Destroy(gameObject);
		
	}
}
