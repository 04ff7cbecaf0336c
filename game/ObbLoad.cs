/*
 * Makes sure the Android main expansion file exists before the game proper starts. Awake starts a
 * fetch when the file is missing, and loadLevel polls every half second until it appears, loads it
 * through WWW and switches to the Globals.s_Init level. The static flags are shared by every
 * instance, so copies in later scenes skip this work once loading succeeds.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class ObbLoad : MonoBehaviour {
    private string expPath = string.Empty;
	private static bool downloadStarted = false;
	private static bool obbLoaded = false;
	
	void Awake(){
        if (obbLoaded)return;

        expPath = GooglePlayDownloader.GetExpansionFilePath();
        if (expPath == null)
        {
            return;
        }
        Debug.Log("fetch check ");
		
        if (GooglePlayDownloader.GetMainOBBPath(expPath) == null)
        {
            GooglePlayDownloader.FetchOBB();
        }
        StartCoroutine(loadLevel());
    }
	
	void OnGUI() {
		if (downloadStarted)
			GUI.Label(new Rect(100, Screen.height/2, Screen.width-200, 100),                  "Loading game data, please wait.......");
	}
	
	protected IEnumerator loadLevel() {
        string mainPath;
        do {
            yield return new WaitForSeconds(0.5f);
            mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
        } while (mainPath == null);

		// downloadStarted is static, so only the first coroutine to get here loads the file; on
		// error obbLoaded stays false and no level is loaded.
		if (!downloadStarted) {
            downloadStarted = true;
            string uri = "file://" + mainPath;
            Debug.Log("downloading "+uri);
			WWW www = WWW.LoadFromCacheOrDownload(uri, 0);
            yield return www;
			if (www.error != null) {
                Debug.Log("wwww error "+www.error);
			} else {

                Debug.Log("downloading OK");
                obbLoaded = true;
                Application.LoadLevel(Globals.s_Init);
			}
		}
	}
}
