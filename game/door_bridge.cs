/*
 * Enables the object's collider only while Globals.dress is 0, rechecked on every OnGUI call.
 */
using UnityEngine;

[System.Serializable]
public class door_bridge : MonoBehaviour {
virtual

public void Start () {
	}
	virtual
public void Update () {	}
	virtual
public void OnGUI () {
	if (Globals.dress==0)
		collider.enabled=true;
	else
		collider.enabled=false;
}
}
