/*
 * Runs a timed flick-to-kick minigame. OnGUI steps through start (0), playing (1) and result (2).
 * Start begins a one-second Tick that ends play at maxTime. While playing, Update keeps one frozen
 * ball waiting. GetFlick then tracks a press–release gesture, and the gesture's force launches the
 * ball. The result screen compares score with minScore, stores success or failure in
 * Globals.game_soccer, and its button restores the main game.
 */
using UnityEngine;

[System.Serializable]
public class soccerControl : MonoBehaviour
{
	/// <summary>
	/// Shown code only resets and displays it. Goals are counted outside this class.
	/// </summary>
	static public int score;
	
	public GameObject	soccerBallPrefab;
	
	Vector3	ballPos;
	bool		ballWaiting;
	GameObject	waitingBall;
	static public Vector3	flickCurveForce = Vector3.zero;
	
	public Vector3		flickForce;
	
	int	gameStarted;
	int	currentTick;
	
	public Texture2D btnBG;
	
	static float piRad = 0.01745329f;
	
	public int	maxTime = 20;
	public int	minScore = 20;
	
	GameObject	mainMenu;
	
	public AudioClip succSnd;
	
	public virtual void playSnd(bool succ)
	{
		if(Globals.soundSW&&succSnd&&audio)
			audio.PlayOneShot(succSnd);
	}
	
	/// <summary>
	/// Each activation restarts from the start screen and asks the "UI" object to switch music.
	/// </summary>
	public	virtual void OnEnable()
	{
		score = 0;
		gameStarted = 0;
		currentTick = 0;
		ballWaiting = false;
		mainMenu = GameObject.Find("UI");
		mainMenu.SendMessage("playBGM8",0);
		
	}
	
	public virtual void OnGUI()
	{
		//Draw the GUI		
		GUI.skin = Globals.joeSkin;
		GUI.skin.button.normal.background = btnBG;
		
		if(gameStarted==0)
		{
			Globals.freezeTheOne = true;
			if(GUI.Button(new Rect(Screen.width/2-150*Globals.scrFactor.x, Screen.height/2+100*Globals.scrFactor.y, 300*Globals.scrFactor.x, 100*Globals.scrFactor.y), "開始遊戲"))
			{
				gameStarted = 1;
				currentTick = 0;
				// The first Tick runs immediately, so the timer shows maxTime-1 at once, and
				// currentTick reaches 20 about 19 seconds after start.
				InvokeRepeating("Tick",0,1);
			}	
		}
		else if (gameStarted == 1)
		{
			GUI.Label(new Rect(Screen.width/2-200*Globals.scrFactor.x, 100*Globals.scrFactor.y, 200*Globals.scrFactor.x, 50*Globals.scrFactor.y), "剩餘時間："+(maxTime-currentTick));
			GUI.Label(new Rect(Screen.width/2, 100*Globals.scrFactor.y, 200*Globals.scrFactor.x, 50*Globals.scrFactor.y), "進球數："+score);
			
			if(currentTick >= maxTime)
			{
				CancelInvoke("Tick");
				gameStarted = 2;
			}
		}
		else if (gameStarted == 2)
		{
			GUI.Label(new Rect(Screen.width/2-200*Globals.scrFactor.x, 100*Globals.scrFactor.y, 200*Globals.scrFactor.x, 50*Globals.scrFactor.y), "剩餘時間："+(maxTime-currentTick));
			GUI.Label(new Rect(Screen.width/2, 100*Globals.scrFactor.y, 200*Globals.scrFactor.x, 50*Globals.scrFactor.y), "進球數："+score);
			
			string t = string.Empty;
			// Rechecked on every OnGUI call while the result shows: 1 means success, 2 failure.
			if(score>=minScore)
			{
				Globals.game_soccer = 1;
				t="挑 戰 成 功";
			}
			else
			{
				Globals.game_soccer = 2;
				t="挑 戰 失 敗";
			}
			if(GUI.Button(new Rect(Screen.width/2-150*Globals.scrFactor.x, Screen.height/2+100*Globals.scrFactor.y, 300*Globals.scrFactor.x, 100*Globals.scrFactor.y), t))
			{
				// Undoes the minigame setup: restores music and camera, allows saving and
				// unfreezes the player before hiding.
				Globals.game_soccerOn=false;
				Globals.noSave = false;
				mainMenu.SendMessage("playBGM",0);
				Globals.switchCam(camera, false);
				gameObject.active = false;
				Globals.freezeTheOne = false;
			}
		}
		
	}
	
	public virtual void Tick()
	{
		currentTick++;
	}
	
	public virtual void Update()
	{
		// Closes the minigame whenever the soccer flag is cleared elsewhere.
		if(!Globals.game_soccerOn)
			 gameObject.active = false;
		if(gameStarted!=1)
			return;
		if (!ballWaiting)
		{
			waitingBall = (GameObject)Instantiate(soccerBallPrefab);
			// Each new ball appears at the prefab's spot, shifted randomly by up to 0.49 along x.
			waitingBall.transform.position = soccerBallPrefab.transform.position+new Vector3(Random.Range(-0.49f,0.49f),0,0);
			waitingBall.active = true;
			
			// Kinematic with no collider, so the ball waits still until it is flicked.
			waitingBall.rigidbody.isKinematic = true;
			waitingBall.collider.enabled = false;
			
			ballWaiting = true;
		}
		
		else
		if(GetFlick()==2)
		{
			playSnd(true);
			// Resetting res lets the next press start a new gesture. Clearing ballWaiting makes
			// the next Update spawn a fresh ball.
			res = 0;
			waitingBall.collider.enabled = true;
			waitingBall.rigidbody.isKinematic = false;
					waitingBall.rigidbody.AddRelativeForce(flickForce);

			ballWaiting = false;
		}
	}
	
	/// <summary>
	/// Gesture state: 0 idle, 1 tracking a press, 2 released with flickForce ready.
	/// </summary>
	int res;
	
	public virtual int GetFlick()
	{
		// While a GUI control holds input, the gesture does not advance.
		if (GUIUtility.hotControl != 0)
			return res;
		
				
		if (res==0)
		{
		                   if(Input.GetMouseButtonDown(0) || (Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Began))
		                   {                        
		                           res = 1;
		                           //record the time it started to make the flick
		                           flickTime = Time.time;
		                           //save gesture data
		                           flick = new UnityScript.Lang.Array();
		                           RegisterFingerLoc();
		                   }
		}
		else if (res==1)
		if(Input.GetMouseButtonUp(0) || (Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Ended))
		{
			// Points are only recorded in state 1, because the held-finger branch below pairs with
			// this release check.
			res = 2;
                               RegisterFingerLoc();
                               flickTime = Time.time - flickTime;
        
                               Vector3 a = (Vector3) flick [0];    
                       Vector3 b = (Vector3) flick [flick.length - 1];
                               Vector3 dir = b - a;
                                                               
                               float magnitudeOfDir = dir.magnitude/Screen.height;
                               
                               // Example: an upward swipe of 384 px on a 768-px-high screen in
                               // 0.25 s gives magnitude 0.5 and speed 0.72.
                               float speed = 0.36f*magnitudeOfDir/flickTime;
                               
                               // Lift comes from swipe length alone. Screen y becomes forward z,
                               // so the example above gives (0, 400, 276.48).
                               flickForce = new Vector3(dir.x * speed, 800 * magnitudeOfDir, dir.y * speed);
		}
		else if(Input.GetMouseButton(0) || (Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Stationary))
                       RegisterFingerLoc();

       
		return res;
	}
	
	float flickTime;
	UnityScript.Lang.Array flick;
	
	/// <summary>
	/// Appends the first touch's position, or the mouse position when there is no touch. The press
	/// branch must create flick first.
	/// </summary>
	public virtual void RegisterFingerLoc()
	{
		if(Input.touches.Length > 0)
			flick.Push(new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, 0));
		else
			flick.Push(Input.mousePosition);
	}
}
