/*
 * Spins the object about local z faster as Globals.minGoldDist drops below 4, then resets that
 * distance to 1000 each frame.
 */
using UnityEngine;

[System.Serializable]

public class detector : MonoBehaviour {

	public detector(){}

	//not bigger than ,show the detector
	[System.NonSerialized]
	public static int maxDetectorActiveDist=4;

	public virtual void Start(){
	}
	public virtual void LateUpdate(){
		if(!(Globals.minGoldDist >= maxDetectorActiveDist )){
		transform.Rotate(new Vector3(0, 0, 1500/(Globals.minGoldDist+0.0001f)
		*Time.deltaTime), Space.Self);
		}
		Globals.minGoldDist = 1000;
	}
	
	
		
}
