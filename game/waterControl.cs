/*
 * Keeps only one water object active: goodWater when Globals.useGoodWater is set, otherwise
 * simpleWater.
 */
using UnityEngine;




[System.Serializable]





public class waterControl : MonoBehaviour{


public GameObject goodWater, simpleWater;

	public virtual void Start () {
	
		if(Globals.useGoodWater)
			simpleWater.active = false;
		else goodWater.active = false;
	
	
	}
	
}
