/*
 * Invisible trigger that, when activated, passes targetPosition's position to
 * Globals.SetNewPosition; without a target, activation does nothing.
 */
using UnityEngine;

[System.Serializable]
public class door_transition : TrigController {
	
	public Transform targetPosition;
   
	public override void Start() {
		SetVisible1(false);
		base.Start();
	}
   
	public override void Update() {
		base.Update();
	}
   
	public override void OnActivate() {
		if (targetPosition)
			Globals.SetNewPosition(targetPosition.position);
   	}

}
