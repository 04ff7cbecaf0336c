/*
 * Runs a title menu: it shows one-time splash images, crossfades looping background music, and
 * draws a scaled main menu with option, help and about panels using immediate-mode GUI. Awake
 * initializes the shared Globals on first load, and Start copies the saved switches and derives
 * scale factors from a 1024x768 base layout. OnGUI then draws exactly one of four things: the FET
 * splash, the main splash, a cut scene, or the menu. Menu buttons set Globals.menuState, which the
 * next OnGUI call reads to choose a panel; close buttons reset it to 0.
 */
using UnityEngine;
using System.Collections;

[System.Serializable] public class menuMain : MonoBehaviour {

	public virtual void playBGM7 ()
	{
        // Each playBGM variant does nothing while music is switched off; otherwise it starts a
        // crossfade to its clip.
        if (!Globals.musicSW) return;
		StartCoroutine(audioFadeAudio (bgm07));
	}

	public virtual void playBGM8 ()
	{
		if (!Globals.musicSW) return;
		StartCoroutine(audioFadeAudio (bgm08));
	}
	public virtual void playBGM9 ()
	{
		if (!Globals.musicSW) return;
		StartCoroutine(audioFadeAudio (bgm09));
	}
	public virtual void playBGM10 ()
	{
		if (!Globals.musicSW) return;
		StartCoroutine(audioFadeAudio (bgm10));
	}
	public virtual void playBGM11 ()
	{
		if (!Globals.musicSW) return;
		StartCoroutine(audioFadeAudio (bgm11));
	}		
	public virtual void playBGM ()
	{
        if (!Globals.musicSW) return;
		StartCoroutine(audioFadeAudio (sceneBGM));
	}

	/// <summary>
	/// Fades the current clip out, swaps in the new looping clip, then fades it in. Each half takes
	/// fadeStep seconds, so a switch lasts about twice that.
	/// </summary>
	public virtual IEnumerator audioFadeAudio (AudioClip ain)
    {
        // Waiting on the nested coroutine keeps the clip swap from happening until the volume has
        // reached 0.
        yield return StartCoroutine(FadeAudio (fadeStep, Fade.Out));
		
		audio.Stop ();		
		audio.loop = true;
		audio.clip = ain;
		audio.Play ();
		
		yield return StartCoroutine( FadeAudio (fadeStep, Fade.In) );
	}

	/// <summary>
	/// Raises i from 0 past 1 at 1/timer per second. For timer 2 at 60 fps, i grows by about 0.0083
	/// per frame and finishes after roughly 120 frames. Lerp clamps i, so the last step lands
	/// exactly on the end volume.
	/// </summary>
	public virtual IEnumerator FadeAudio (float timer, Fade fadeType) {
		float start = fadeType == Fade.In ? 0 : 1.0F;
		float end = fadeType == Fade.In ? 1.0F : 0;
		float i = 0.0f;
		// A timer of 0 gives an infinite step, so the fade jumps to its end volume on the first
		// frame.
		float step = 1.0f/timer;
		
		while (i <= 1.0F) {
			i += step * Time.deltaTime;
			audio.volume = Mathf.Lerp (start, end, i);
			yield return null;
		}
	}

    public virtual void Awake()
	{
        // The first scene load does the one-time setup; later loads skip it, and the static splash
        // counters keep their cleared values.
        if (!Globals.globalsInited) 
        {
            Globals.Init();
    		showSplash = -1;
            showFET = 0;
	        // A width that is a multiple of 1024 (1024, 2048) picks splash1024; 960, 1136 or any
	        // other width picks splash960.
	        if ((Screen.width % 1024) == 0) splash = splash1024; else splash = splash960;
		}

    	if (audio && !Globals.musicSW) audio.Stop();
	}

	public virtual void OnEnable()
	{
	}
	
	public virtual void Start () 
	{
    musicSW = Globals.musicSW;
    soundSW = Globals.soundSW;
    controlSW = Globals.controlSW;
    joyTiltSW = Globals.joyTiltSW;

    myBoxStyle = mySkin.box;
    myBtnStyle = mySkin.button;

	// Widths of 1280 or less give 1; wider screens give 2.
	ipad2x = Screen.width <= 1280 ? 1 : 2;

	// Integer division here, so a width of 960 gives 0 and 2048 gives 2. OnGUI replaces this with
	// the float factor from Globals before drawing.
	scrFactor = new Vector2(Screen.width / 1024, Screen.height / 768);
    Globals.scrFactor = new Vector2((Screen.width / 1024F), (Screen.height / 768F));

  	Globals.DBG ("Screen="+Screen.width+","+Screen.height);

    // The panel is centred: at 1024 wide with factor 1, x = (1024 - 884) / 2 = 70.
    panelRect = new Rect((Screen.width - 884 * scrFactor.x) / 2, (Screen.height - 527 * scrFactor.y) / 2, 884 * scrFactor.x, 527 * scrFactor.y);
	panelOptionRect = new Rect((Screen.width -884 * scrFactor.x) / 2, (Screen.height - 343 * scrFactor.y) / 2, 884 * scrFactor.x, 343 * scrFactor.y);

    if (Globals.currentSceneIdx == Globals.s_Init) Globals.showCut = -1;
	}
	
	/// <summary>
	/// Unity calls this once per GUI event, so the animation steps below can advance more than once
	/// per frame.
	/// </summary>
	public virtual void OnGUI ()
	{
		if (showFET != 0)
		{
			if (splashFET) GUI.DrawTexture (new Rect(0, 0, Screen.width, Screen.height), splashFET, ScaleMode.ScaleToFit, true, 0);
			// A negative counter means "not started yet". It is set to the whole second after now,
			// and cleared once more than a second has passed since then. Loaded at t=0.3, it
			// becomes 1 and clears after t=2.
			if (showFET < 0) showFET = (int)Time.timeSinceLevelLoad+1; 
			else
				if ((Time.timeSinceLevelLoad - showFET) > 1) showFET = 0;
		}else
	    if (showSplash != 0)
		{
			if (splash) GUI.DrawTexture (new Rect(0, 0, Screen.width, Screen.height), splash, ScaleMode.ScaleToFit, true, 0);
			if (showSplash < 0) showSplash = (int)Time.timeSinceLevelLoad+1; 
			else
				if ((Time.timeSinceLevelLoad - showSplash) > 1) showSplash = 0;
		}else		
		if (Globals.showCut >= 0)
		{
			Globals.ShowCutScene (Globals.showCut);
		}else
		{
	        // Nothing is drawn while quitting, outside the main menu, or in state 1.
	        if (ForceQuit.forceQuit) return;
	      	if (!(Globals.inMainmenu)) return;
			if (Globals.menuState == 1) return;
	    	if (audio.isPlaying && !Globals.musicSW) audio.Stop();

		    scrFactor = Globals.scrFactor;
			panelRect = new Rect((Screen.width - 884 * scrFactor.x) / 2, (Screen.height - 527 * scrFactor.y) / 2, 884 * scrFactor.x, 527 * scrFactor.y);
			panelOptionRect = new Rect((Screen.width - 884 * scrFactor.x) / 2, (Screen.height - 343 * scrFactor.y) / 2, 884 * scrFactor.x, 343 * scrFactor.y);

		    // Buttons are right-aligned: 336 wide with a 50 margin, so x is 638 at 1024 wide.
		    float menuX = Screen.width - 336 * scrFactor.x - 50 * scrFactor.x;
	    	float menuY = 50 * scrFactor.y;
		    float deltaY = 80 * scrFactor.y;

        if (!Globals.inGame)
        {
            // The cloud strip ping-pongs between x=0 and the point where its right edge meets the
            // screen edge, moving 0.15 scaled pixels per call.
            if (cloudDelta <= 0)
            {
                if (cloudX <= (Screen.width - ((2048) * scrFactor.x)) ) cloudDelta = 1;
            }
            else
            {
                if (cloudX >= 0) cloudDelta = -1;
            }
            cloudX += cloudDelta * 0.15f*scrFactor.x;
            if (cloudBGTex) GUI.DrawTexture (new Rect(cloudX, 0, (2048 * scrFactor.x), (500 * scrFactor.y)), cloudBGTex, ScaleMode.ScaleToFit, true, 0);

    	    if (mainBGTex) GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), mainBGTex, ScaleMode.ScaleToFit, true, 0);

            //logo anim.
            if (logoY < (56 * scrFactor.y)) logoY = (int)(logoY + 8 * scrFactor.y);
            if (logoBGTex) GUI.DrawTexture (new Rect (56 * scrFactor.x, logoY, (472 * scrFactor.x), (392 * scrFactor.y)), logoBGTex, ScaleMode.ScaleToFit, true, 0);
        }
		if (Globals.downloadStarted)
		{
			// This changes the shared skin's box background, which the option panel later
			// overwrites.
			mySkin.box.normal.background = Globals.objSayTex;
			GUI.Box(new Rect(Screen.width / 2 - 300 * scrFactor.x, Screen.height / 2 + 200 * scrFactor.y, 600 * scrFactor.x, 150 * scrFactor.y), "\n\n        Loading game data ....", mySkin.box);
		}else
		{
	    // States 1, 5 and 6 draw nothing past the backgrounds, and 2 to 4 draw a single panel.
	    // State 0, or any value not listed, falls through to the button column.
	    switch (Globals.menuState)
	    {
	    case 0:
		break;
		case 1:
			return;
		case 2:
			ShowOption();
			return;
		case 3:
			ShowHelp ();
			return;
		case 4:
			ShowAbout ();
			return;
		case 5:
			return;
		case 6:
			return;
	    }
	
    	// btnIdx counts the buttons placed so far. Without a saved game, Continue is skipped and
    	// every later button moves up one slot: at factor 1, Buy sits at y=130 instead of 210.
    	int btnIdx = 0;

	    myBtnStyle.normal.background = newgameMenuBtn;
	    if (GUI.Button (new Rect (menuX, menuY + btnIdx * deltaY, 336 * scrFactor.x, 71 * scrFactor.y), string.Empty, myBtnStyle))
	    {
		    if (Globals.soundSW) audio.PlayOneShot (btnClick);
	  		Globals.inMainmenu = false;
	      	Globals.StartNewGame ();
	    }
	    
	    btnIdx ++;

		if (Globals.gameSaved)
	    {
		    myBtnStyle.normal.background = continueMenuBtn;
		    if (GUI.Button (new Rect (menuX, menuY + btnIdx * deltaY, 336 * scrFactor.x, 71 * scrFactor.y), string.Empty, myBtnStyle))
		    {
			    if (Globals.soundSW) audio.PlayOneShot (btnClick);
			    Globals.inMainmenu = false;
			    // The menu closes either way, but ContinueGame runs only when no game is already
			    // in progress.
			    if (!Globals.inGame) Globals.ContinueGame ();
		    }
			btnIdx++;
	    }
	    
	    myBtnStyle.normal.background = buyMenuOnBtn;
	    if (GUI.Button (new Rect (menuX, menuY + btnIdx * deltaY, 336 * scrFactor.x, 71 * scrFactor.y), string.Empty, myBtnStyle))
	    {
		    if (Globals.soundSW) audio.PlayOneShot (btnClick);
			// State 6 hides the whole button column, so the buy flag takes over the screen.
			Globals.menuState = 6;
			Globals.showBuy = true;
	    }
		btnIdx ++;
	    
	    myBtnStyle.normal.background = optionMenuBtn;
	    if (GUI.Button (new Rect (menuX, menuY + deltaY * btnIdx, 336 * scrFactor.x, 71 * scrFactor.y), string.Empty, myBtnStyle))
	    {
		    if (Globals.soundSW) audio.PlayOneShot (btnClick);
		    Globals.menuState = 2;
	    }
		btnIdx ++;

	    myBtnStyle.normal.background = helpMenuBtn;
	    if (GUI.Button (new Rect (menuX, menuY + deltaY * btnIdx, 336 * scrFactor.x, 71 * scrFactor.y), string.Empty, myBtnStyle))
	    {
		    if (Globals.soundSW) audio.PlayOneShot (btnClick);
		Globals.menuState = 3;
	    }
		btnIdx ++;

	    myBtnStyle.normal.background = aboutMenuBtn;
	    if (GUI.Button (new Rect (menuX, menuY + deltaY * btnIdx, 336 * scrFactor.x, 71 * scrFactor.y), string.Empty, myBtnStyle))
	    {
		    if (Globals.soundSW) audio.PlayOneShot (btnClick);
		Globals.menuState = 4;
	    }

	    // This button is anchored bottom-left rather than stacked, which is why btnIdx is not
	    // advanced after About.
	    myBtnStyle.normal.background = moreMenuBtn;
	    if (GUI.Button (new Rect (0, Screen.height - 109 * scrFactor.y, 221 * scrFactor.x, 109 * scrFactor.y), string.Empty, myBtnStyle))
	    {
		    if (Globals.soundSW) audio.PlayOneShot (btnClick);
	    	Application.OpenURL("http://www.gamestudio.example/iphone");
	    }
		}
		}
	}
	void ShowOption()
	{
	    myBtnStyle.normal.background = null;
	    mySkin.box.normal.background = optionMenuPanel;
	    GUI.Box (panelOptionRect, string.Empty, myBoxStyle);
	    mySkin.box.normal.background = null;
	    
	    // setupBtn2 shows a switch that is off, and setupBtn1 one that is on.
	    musicSetupBtn = !musicSW ? setupBtn2 : setupBtn1;
	    soundSetupBtn = !soundSW ? setupBtn2 : setupBtn1;

	    myBtnStyle.normal.background = musicSetupBtn;
	    if (GUI.Button (new Rect (panelOptionRect.x + 516 * scrFactor.x, panelOptionRect.y + 108 * scrFactor.y, 237 * scrFactor.x, 71 * scrFactor.y), string.Empty, myBtnStyle))
	    {
		    if (Globals.soundSW) audio.PlayOneShot (btnClick);
		    // The local copy, the Globals value and the saved setup are updated together so they
		    // stay in step.
		    musicSW = !musicSW;
		    Globals.SetMusicSW (musicSW);
		    Globals.SaveSetup ();
		    // Turning music back on resumes whatever clip is currently assigned; it does not start
		    // a fade.
		    if (!musicSW)	audio.Stop ();
		    else audio.Play ();
	    }
	    myBtnStyle.normal.background = soundSetupBtn;
	    if (GUI.Button (new Rect (panelOptionRect.x + 516 * scrFactor.x, panelOptionRect.y + 198 * scrFactor.y, 237 * scrFactor.x, 71 * scrFactor.y), string.Empty, myBtnStyle))
	    {
		    if (Globals.soundSW) audio.PlayOneShot (btnClick);
		    soundSW = !soundSW;
		    Globals.SetSoundSW (soundSW);
		    Globals.SaveSetup ();
	    }
	    
	    myBtnStyle.normal.background = closeBtn;
	    if (GUI.Button (new Rect (panelOptionRect.x + 796 * scrFactor.x, panelOptionRect.y + 7 * scrFactor.y, 66 * scrFactor.x, 66 * scrFactor.y), string.Empty, myBtnStyle))
	    {
		    if (Globals.soundSW) audio.PlayOneShot (btnClick);
		    // Returning to state 0 brings the main button column back on the next OnGUI call.
		    Globals.menuState = 0;
	    }
    }
    void ShowHelp()
    {
    	GUI.DrawTexture (panelRect, helpMenuPanel, ScaleMode.ScaleToFit, true, 0);

    	myBtnStyle.normal.background = closeBtn;
    	if (GUI.Button (new Rect (panelRect.x + 796 * scrFactor.x, panelRect.y + 7 * scrFactor.y, 66 * scrFactor.x, 66 * scrFactor.y), string.Empty, myBtnStyle))
    	{
	    	if (Globals.soundSW) audio.PlayOneShot (btnClick);
	    	Globals.menuState = 0;
    	}
    }
    void ShowAbout()
    {
    	GUI.DrawTexture (panelRect, aboutMenuPanel, ScaleMode.ScaleToFit, true, 0);

    	myBtnStyle.normal.background = closeBtn;
    	if (GUI.Button (new Rect (panelRect.x + 796 * scrFactor.x, panelRect.y + 7 * scrFactor.y, 66 * scrFactor.x, 66 * scrFactor.y), string.Empty, myBtnStyle))
    	{
	    	if (Globals.soundSW) audio.PlayOneShot(btnClick);
	    	Globals.menuState = 0;
    	}
    }

    /// <summary>
    /// Seconds for each half of a music crossfade.
    /// </summary>
    public int fadeStep = 2;
    public GameObject myIAP;

	Vector2 scrollPosition = Vector2.zero;
	Rect panelRect = new Rect(20, 20, 618, 446);
	Rect panelOptionRect;

	bool musicSW;
	bool soundSW;
	bool controlSW;
	bool joyTiltSW;
	
    public Texture2D cloudBGTex;
    public Texture2D mainBGTex;
    public Texture2D logoBGTex;
    
    public Font largeFont, smallFont;
    public Texture2D optionMenuPanel;
    public Texture2D helpMenuPanel;
    public Texture2D aboutMenuPanel;

    public Texture2D newgameMenuBtn;
    public Texture2D continueMenuBtn;

    public Texture2D buyMenuOnBtn;
    
    public Texture2D optionMenuBtn;
    public Texture2D helpMenuBtn;
    public Texture2D aboutMenuBtn;
    public Texture2D moreMenuBtn;
    
    public Texture2D closeBtn;

    public Texture2D setupBtn1;
    public Texture2D setupBtn2;

    Texture2D musicSetupBtn, soundSetupBtn;

	int ipad2x = 1;
	Vector2 scrFactor;
	
	/// <summary>
	/// Starts the logo fully above the screen so it can slide in.
	/// </summary>
	int logoY = -392 * 1;

	float cloudX = 0;
	/// <summary>
	/// Direction of the cloud drift: -1 moves left, 1 moves right.
	/// </summary>
	float cloudDelta = -1;

	/// <summary>
	/// Static, so they survive scene reloads. A negative value means pending, a positive value is
	/// the whole-second time when display started, and 0 means done.
	/// </summary>
	static int showSplash = -1;
	static int showFET = -1;
	
	int lateStart = 1;
	
	public Texture2D splash1024;
	public Texture2D splash960;
	public Texture2D splashFET;
	Texture2D splash;

	public GUISkin mySkin;
	GUIStyle myBoxStyle, myBtnStyle;
	public TextAsset helpText;
	public TextAsset aboutText;

	public AudioClip openMenu, switchMenu, pressMenu, endMenu;

	public AudioClip menuBGM;
	public AudioClip sceneBGM;
	public AudioClip btnClick;
	public AudioClip bgm07;
	public AudioClip bgm08;
	public AudioClip bgm09;
	public AudioClip bgm10;
	public AudioClip bgm11;
}
