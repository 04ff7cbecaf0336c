/*
 * Physics box whose rotation is frozen in Start, with an optional forward centre-of-mass shift,
 * that plays a one-shot clip on each collision.
 */
using UnityEngine;

[System.Serializable]
public class boxMassControl : MonoBehaviour {

public bool moveCenterOfG;

public AudioClip succSnd;

	virtual public void playSnd(bool succ){
		// Plays nothing unless the global sound switch is on, a clip is assigned and an audio
		// source exists.
		if (Globals.soundSW && succSnd && audio){
			audio.PlayOneShot(succSnd);
		}
	}
virtual
public void Start () {
			if (moveCenterOfG) 
			rigidbody.centerOfMass = new Vector3(0,0,1.4f);
		
		rigidbody.freezeRotation = true;		
}

	virtual public void OnCollisionEnter( ) {
		
		playSnd(true);
	}
	
}
