/*
 * Snaps any collider entering this trigger to world height 2.5, keeping its x and z.
 */
using UnityEngine;

[System.Serializable]
public class game8_jarTableFailSafe : MonoBehaviour {
	public game8_jarTableFailSafe() {
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		var hei = 2.5f;
		var tmpPos = other.gameObject.transform.position;
		tmpPos.y = hei;
		other.gameObject.transform.position = tmpPos;
	}
}
