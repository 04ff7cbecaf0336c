/*
 * After each level load, stops at odd levels and levels up to 1. At the end level it switches back
 * to the init scene. At other even levels it records the cut scene, may play a movie, and
 * additively loads the next level.
 */
using UnityEngine;
using System;

[Serializable]
public class LeadSceneLoad : MonoBehaviour {
    private System.Boolean noGUI = false;

    public virtual System.Collections.IEnumerator OnLevelWasLoaded(System.Int32 level) {
        // For example, levels 1 and 3 return at once, while level 4 continues.
        if ((level <= 1) || ((level % 2) != 0)) yield break;
        if (level == Globals.s_End) {
            Globals.SwitchScene2(Globals.s_Init);
        } else {
            Globals.showCut = level;
            if (level == Globals.s_CityOut) yield return StartCoroutine("play");
            Application.LoadLevelAdditive((level + 1));
            Globals.currentSceneIdx = (level + 1);
            // Set once the next level is loading, so OnGUI stops drawing the cut scene.
            noGUI = true;
        }
    }
    public virtual void OnGUI() {
        if (noGUI) return;
        Globals.DBG("lead scene: showcut=" + Globals.showCut);
        if (Globals.showCut >= 0) Globals.ShowCutScene(Globals.showCut);
    }
    public virtual void play() {
        Globals.PlayMovie("TimeTunnel.mp4");
    }
}
