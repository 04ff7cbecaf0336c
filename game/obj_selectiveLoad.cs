/*
 * In Awake, activates this object and all its children when Globals.deviceModel is 3 or more.
 */
using UnityEngine;

[System.Serializable]
public class obj_selectiveLoad : MonoBehaviour {

	public virtual void Awake (){
		if (Globals.deviceModel >= 3) this.gameObject.SetActiveRecursively(true);
	}
}
