/*
 * Each frame, starts or stops this object's AudioSource so it follows the music switch when
 * isMusic is set, and the sound switch otherwise.
 */
using UnityEngine;

[System.Serializable]
public class audioCtrl : MonoBehaviour {
	
	public bool isMusic = false;
	
	public virtual void Update (){
		if(! audio.isPlaying)
		{
			if( isMusic && Globals.musicSW || !isMusic && Globals.soundSW){
				audio.Play();
			}
		}
		if( audio.isPlaying)
		if( isMusic && !Globals.musicSW || !isMusic && !Globals.soundSW){
			audio.Stop();
		}
	}
}
