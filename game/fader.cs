using UnityEngine;
using System.Collections;

/// <summary>
/// The fader on "myFader". Globals.SetNewPositionFade, SetNewPositionFadeAudio and
/// SetNewPosition1Fade show it and send it the move packed in an Array. It fades the screen out to
/// white or black, moves the hero, plays the clip, fades back in and hides itself again.
/// </summary>
[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class fader : MonoBehaviour {

	public Texture2D whiteTex;
	public Texture2D blackTex;
	public float fadeTime = 0.5f;
	private Texture2D fadeTex;
	private float alpha = 0;

	// {position, isWhite}
	public virtual IEnumerator fadedSetPosition (UnityScript.Lang.Array a) {
		return Faded((Vector3)a[0], 0, false, (bool)a[1], null);
	}

	// {position, isWhite, clip}
	public virtual IEnumerator fadedSetPositionAudio (UnityScript.Lang.Array a) {
		return Faded((Vector3)a[0], 0, false, (bool)a[1], a[2] as AudioClip);
	}

	// {position, y rotation, isWhite}
	public virtual IEnumerator fadedSetPosition1 (UnityScript.Lang.Array a) {
		return Faded((Vector3)a[0], (float)a[1], true, (bool)a[2], null);
	}

	IEnumerator Faded (Vector3 pos, float yr, bool turn, bool isWhite, AudioClip clip) {
		fadeTex = isWhite ? whiteTex : blackTex;
		for (alpha = 0; alpha < 1; alpha += Time.deltaTime / fadeTime) yield return null;
		alpha = 1;
		if (turn) Globals.SetNewPosition1(pos, yr);
		else Globals.SetNewPosition(pos);
		if (clip && Globals.soundSW) audio.PlayOneShot(clip);
		for (; alpha > 0; alpha -= Time.deltaTime / fadeTime) yield return null;
		alpha = 0;
		gameObject.active = false;
	}

	public virtual void OnGUI () {
		if (alpha <= 0) return;
		GUI.color = new Color(1, 1, 1, alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTex);
		GUI.color = Color.white;
	}
}
