/*
 * Starts hidden, with its collider off, before running the base Start setup.
 */
using UnityEngine;

[System.Serializable]
public class door_target : ObjController {
   
   public override void Start() {
   
	SetVisible(false);
	collider.enabled=false;
	
	base.Start();
   }
   
   public override void Update() {
   }


}
