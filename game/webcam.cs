/*
 * Streams the device camera onto a renderer's material and draws a full-screen mask texture over
 * the screen.
 */
using UnityEngine;

[System.Serializable]
public class webcam :MonoBehaviour {

public  Renderer myRender;
public  Texture2D mapMaskTex;

public GUISkin myBoxStyle;

public  WebCamTexture webcamTexture;
    virtual public  void Start() 
    {
        // Logs the name of each available camera.
        WebCamDevice[] devices = WebCamTexture.devices;
        foreach (WebCamDevice device in devices)
         {
             Debug.Log(device.name);
         }
        // Requests 640 by 480 from the default device; the device may deliver a different size.
        this.webcamTexture = new WebCamTexture(640, 480);
        this.myRender.material.mainTexture = this.webcamTexture;
        webcamTexture.Play();
    }

    /// <summary>
    /// Runs on every GUI event, covering the whole screen with the mask texture.
    /// </summary>
    virtual public  void OnGUI() {
        GUI.DrawTexture(
			new Rect(
				0,
				0,
				Screen.width,
				Screen.height
				),
			mapMaskTex
		);
	}
	virtual public void OnDestroy () {
		// Stops the camera capture when the object is destroyed.
		webcamTexture.Stop();
	}
}
