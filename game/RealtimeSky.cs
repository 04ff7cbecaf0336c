/*
 * Sets the skybox material on every physics step from the shared hour: night before 6 and after
 * 18, sunrise at 6, sunset at 18, noon at 11 and 12, and normal at all other hours.
 */
using UnityEngine;

[System.Serializable]
public class RealtimeSky : MonoBehaviour {

	public Material nightSky;
	public Material noonSky;
	public Material sunsetSky;
	public Material sunriseSky;
	public Material normalSky;
	private Skybox mySkybox;	

	public virtual void Start () {
		// A Skybox must sit on this same object, because FixedUpdate assigns to it without a
		// check.
		mySkybox = (Skybox)gameObject.GetComponent(typeof(Skybox));
	}


	public virtual void FixedUpdate (){
		var cHour = Globals.cHour;
		
		if (cHour < 6 || cHour > 18){
			mySkybox.material = nightSky;
		} else {
			if (cHour == 18){
				mySkybox.material = sunsetSky;
			}else{
				if (cHour == 6){
					mySkybox.material = sunriseSky;
				}else{
					if (cHour == 11 || cHour == 12){
						mySkybox.material = noonSky;
					}else{
						mySkybox.material = normalSky;
					}
				}
			}
		}
	}

	public virtual void Main (){}
}
