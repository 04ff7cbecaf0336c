/*
 * Box that destroys itself as soon as the player leaves region 1.
 */
using UnityEngine;


[System.Serializable]
public class shipBox : MonoBehaviour {


	public virtual void LateUpdate(){
		
		if(Globals.playerRegion != 1)
			GameObject.Destroy(gameObject);
	}

}
