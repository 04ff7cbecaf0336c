/*
 * Makes a light flicker by the shared clock: once a second it may pick a new random intensity at
 * night or in allDay mode, and it turns the light off between hours 6 and 17.
 */
using UnityEngine;

[System.Serializable]
public class RealtimeLaternlight : MonoBehaviour {
	public Light myLight;
	public float lightMax = 0.1f;
	public float lightMin;
	public bool allDay = false;

	public virtual void Start (){
		myLight = (Light)GetComponent("Light");
		InvokeRepeating("SetLight", 0, 1);
	}

	public virtual void SetLight (){
		var cHour = Globals.cHour;
		var cMinute = Globals.cMinute;
		var cSecond = Globals.cSecond;
		if (allDay) {
			// The integer Range never returns 100, so only 98 or 99 pass, which is 2 chances in
			// 100 per call.
			if (Random.Range(0, 100) > 97){
				myLight.enabled = true;
				myLight.intensity = Random.Range(lightMin, lightMax);
			}		
		} else {
			if (cHour >= 6 && cHour < 18){
				myLight.enabled = false;
			}	else {
				if (Random.Range(0, 100) > 97){
					myLight.enabled = true;
					myLight.intensity = Random.Range(lightMin, lightMax);
				}	
			}
		}
	}

	public virtual void Main (){}
	
}
