/*
 * Controls a jar-turning puzzle view: two buttons rotate myJar by 60 degrees about the world up
 * axis. Once Globals.game_chinaJigsaw reaches 1, the jar spins slowly and a success sound plays
 * once. Exit handles a solved and an unsolved state differently.
 */
using UnityEngine;

[System.Serializable]
public class game8Cam : MonoBehaviour {
	public GameObject myJar;
	public Texture2D  turnCK, turnCCK, exitBtn;
	
	private GUISkin mySkin;
	private GUIStyle myBoxStyle;
	private GUIStyle myBtnStyle;
	
	private Vector2 scrFactor;
	private bool sndDone;
	public AudioClip succSnd;
	private GameObject mainMenu;
	public game8Cam() {
		scrFactor = Vector2.zero;
	}
	
	public virtual void playSnd(bool succ) {
		if(Globals.soundSW && succSnd && audio)
			audio.PlayOneShot(succSnd);
	}
	
	/// <summary>
	/// The skin and scale are read each time the view is enabled, and the puzzle music starts.
	/// </summary>
	public virtual void OnEnable () {
		scrFactor = Globals.scrFactor;
		mySkin = Globals.mySkin;
		myBoxStyle = mySkin.box;
		myBtnStyle = mySkin.button;
		mainMenu = GameObject.Find("UI");
		mainMenu.SendMessage("playBGM9", 0);
	}
	
	public virtual void Update () {
		if(Globals.game_chinaJigsaw == 1){
			// This spins the jar at 10 degrees per second, scaled by the frame time.
			myJar.transform.Rotate(new Vector3(0, 10*Time.deltaTime, 0));
			// sndDone is never cleared here, so the success sound plays once per object lifetime.
			if(!sndDone){
				playSnd(true);
				sndDone=true;
			}
		}
	}
	
	public virtual void OnGUI () {
		myBtnStyle.normal.background = turnCK;
		if(GUI.Button(new Rect(10, Screen.height/2 -64*scrFactor.y, 128*scrFactor.x, 128*scrFactor.y), "", myBtnStyle))
			myJar.transform.Rotate(new Vector3(0, 60, 0), Space.World);
			
		myBtnStyle.normal.background = turnCCK;
		if(GUI.Button(new Rect(Screen.width-128*scrFactor.x - 10, Screen.height/2 -64*scrFactor.y, 128*scrFactor.x, 128*scrFactor.y), "", myBtnStyle))
			myJar.transform.Rotate(new Vector3(0, -60, 0), Space.World);
			
		myBtnStyle.normal.background = exitBtn;
		if(GUI.Button(new Rect(Screen.width - 180*scrFactor.x, Screen.height - 64*scrFactor.y, 180*scrFactor.x, 64*scrFactor.y), "", myBtnStyle)){
			Globals.stealth = false;
			Globals.noSave = false;
			Globals.freezeTheOne = false;
			// A solved puzzle saves the game and hides the jar and its children. Otherwise the
			// state is set to 2 before leaving.
			if(Globals.game_chinaJigsaw == 1){
				Globals.SaveGame();
				myJar.SetActiveRecursively(false);
			}else
				Globals.game_chinaJigsaw = 2;
			mainMenu.SendMessage("playBGM", 0);
			Globals.switchCam(camera, false);
			gameObject.active = false;
		}
	}
}
