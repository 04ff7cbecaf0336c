/*
 * Drives the sun light, ambient color, water objects and door texture from the shared clock. Night
 * settings are applied once per change, tracked by dayNow and the static initOK. By day, the sun
 * moves on the first update, when day begins, and at second zero of every fourth minute.
 */
using UnityEngine;

[System.Serializable]
public class RealtimeSunlight : MonoBehaviour {
	public Light myLight;
	public Vector3[] sunLocation;
	public float[] sunIntensity;
	public Color[] ambientLightClr;
	public Color nightAmbientLightColor;
	public GameObject dayWater;
	public GameObject nightWater;
	public GameObject cityDoorBG;
	public Texture2D doorDayBG;
	public Texture2D doorNightBG;
	[System.NonSerialized]
	public static bool initOK = false;
	private bool dayNow = true;

	public virtual void Awake (){
		initOK = false;
	}

	public virtual void FixedUpdate (){
		var cHour = Globals.cHour;
		var cMinute = Globals.cMinute;
		var cSecond = Globals.cSecond;
		
		if (cHour < 6 || cHour >= 18){
			if (!initOK || dayNow){
				initOK = true;
				dayNow = false;
				myLight.enabled = false;
				RenderSettings.ambientLight = nightAmbientLightColor;
				if (cityDoorBG) cityDoorBG.renderer.material.mainTexture = doorNightBG;
				if (dayWater) dayWater.active = false;
				if (nightWater) nightWater.active = true;
			}
		} else {
			myLight.enabled = true;
			var rest = cMinute % 4;
			if (!initOK || rest == 0 && cSecond == 0 || !dayNow){
				if (!initOK || !dayNow){
					initOK = true;
					dayNow = true;
					if (cityDoorBG) cityDoorBG.renderer.material.mainTexture = doorDayBG;
					if (nightWater) nightWater.active = false;
					if (dayWater) dayWater.active = true;
				}
				// Daytime hours 6 to 17 become indexes 0 to 11, so each per-hour array needs at
				// least 12 entries.
				cHour -= 6;
				transform.localPosition = sunLocation[cHour];
				// Each hour adds 15 degrees and each four minutes add one; at 9:10, rest is 2 and
				// the angle is 45+2=47.
				var rev = new Vector3(15*cHour + (cMinute-rest)/4,0,0); 
				var localRot = transform.rotation;
				localRot.eulerAngles = rev;
				transform.rotation = localRot;
				myLight.intensity = sunIntensity[cHour];
				RenderSettings.ambientLight = ambientLightClr[cHour];
			}
			
		}
	}

	public virtual void Main (){}
}
