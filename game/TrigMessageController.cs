/*
 * When the object named theOne enters this trigger, a banner with bg and text is drawn at the
 * bottom centre of the screen, and infoCnt counts it down over the next 75 OnGUI calls.
 */
using UnityEngine;

[System.Serializable]
public class TrigMessageController : TrigController {
	protected GameObject hero;
	private Transform heroTransform; 
	public string text;
	public Texture2D bg;
	
	private int infoCnt=0;
	
	public override void Start () {
  		if (collider==null)
		   Globals.DBG(name+" does not exist any collider");		
		   
		hero = GameObject.Find("theOne");
		if (hero)
			heroTransform = hero.transform;
		else
			print("No the One!!!!!");
	}
	
	public override void Update () {
	}
	
	public override void OnGUI () {
		if (infoCnt>0) {
			GUI.Box(new Rect((Screen.width-589)/2, Screen.height-67, 589, 67), bg, Globals.mySkin.box);
			GUI.Box(new Rect((Screen.width-570)/2, Screen.height-55, 570, 43), text, Globals.joeSkin.label);
			infoCnt--;
		}
	}
	
    	public override void OnTriggerEnter (Collider other) {
	   	if (other.gameObject==hero) {
	   		// OnGUI can run several times per frame, so this counts GUI calls, not frames.
	   		infoCnt=75;
	    	}
	}

}
