/*
 * Runs a hidden-figure search over a wide background the player drags sideways. Tapping one of the
 * eight figures starts a flight that carries it from its screen spot to its slot on the bottom
 * board. Figures move through menState 0 (hidden), 1 (flying) and 2 (placed). Once seven are
 * placed, a glass button scrolls the view to the last one. When all eight land, the game reports
 * success and deactivates itself.
 */
using UnityEngine;

[System.Serializable]
public class game11J : MonoBehaviour{
	
	//ui
	public Texture2D bg, bar;
	public Texture2D[] men_b;
	public Texture2D[] men;
	public Texture2D glass;
	
	//engine
	public int	flySpeed = 60;
	
	//value
	private bool act = false;
	private Transform heroTransform;
	
	//bg
	private Vector2 bgSize = new Vector2(3072,768);
	private Vector2 boardSize = new Vector2(1024,128);
	
	//men
	private Vector2[] menPos = new Vector2[8]{
		new Vector2(921,323), new Vector2(1360,278), new Vector2(2853,213), new Vector2(1622,88),
		new Vector2(2274,274), new Vector2(222,417), new Vector2(1823,378), new Vector2(2438,440)
	};
	private Vector2[] menSize = new Vector2[8]{
		new Vector2(42,106), new Vector2(42,106), new Vector2(44,110), new Vector2(44,104), 
		new Vector2(44,104), new Vector2(54,111), new Vector2(64,105), new Vector2(50,122)
	};
	
	/// <summary>
	/// Per figure: 0 hidden in the scene, 1 flying to the board, 2 placed.
	/// </summary>
	private int[] menState = new int[8];
	private Vector2[] menBoardPos = new Vector2[8]{
		new Vector2(),new Vector2(),new Vector2(),new Vector2(),
		new Vector2(),new Vector2(),new Vector2(),new Vector2()
		};
	private Vector2[] menFlyPos = new Vector2[8]{
		new Vector2(),new Vector2(),new Vector2(),new Vector2(),
		new Vector2(),new Vector2(),new Vector2(),new Vector2()
		};
	/// <summary>
	/// Frames left in each flight. It counts down to 0, and 0 ends the flight.
	/// </summary>
	private int[] menFlyProgress;
	
	private Vector2 glassSize = new Vector2(79,99);
	private Vector2 glassPos = new Vector2();
	
	/// <summary>
	/// Counts only figures that have finished flying, not ones still in the air.
	/// </summary>
	private int nMenFound = 0;
	
	//variable
	private Vector2 scrollPosition	= new Vector2(0,0);
	private Vector3 lastPos = new Vector3(0,0,0);
	
	bool	selected;
	
	//sound
	public AudioClip succSnd;
	public AudioClip failSnd;
	
	/// <summary>
	/// Field initializers run before this body, so every entry starts at flySpeed's default of 60.
	/// </summary>
	public game11J(){
		menFlyProgress = new int[8]{flySpeed,flySpeed,flySpeed,flySpeed,flySpeed,flySpeed,flySpeed,flySpeed};
	}
	
	/// <summary>
	/// Plays only when sound is on and both clips and an AudioSource are present.
	/// </summary>
	public virtual void playSnd(bool succ)
	{
		if(Globals.soundSW&&succSnd&&failSnd&&audio)
			if(succ)
				audio.PlayOneShot(succSnd);
			else
				audio.PlayOneShot(failSnd);
	}
	
	//functions
	public virtual void Start(){
		
		for(int i=0; i<menPos.Length; ++i){
			// Board slots sit 114 apart and are centred in the 128-high bar. Figure 0 gets x 114,
			// y 640+(128-106)/2 = 651, and the result is then scaled like every other layout
			// value.
			menBoardPos[i] = new Vector2(114*(i+1), 640+(128-menSize[i].y)/2);
			menBoardPos[i] = Vector2.Scale(menBoardPos[i], Globals.scrFactor);
			menPos[i] = Vector2.Scale(menPos[i], Globals.scrFactor);
			menSize[i] = Vector2.Scale(menSize[i], Globals.scrFactor);
		}
		bgSize = Vector2.Scale(bgSize, Globals.scrFactor);
		boardSize = Vector2.Scale(boardSize, Globals.scrFactor);
		glassSize = Vector2.Scale(glassSize, Globals.scrFactor);
		
		// The glass sits at the bar's left edge, centred vertically in it.
		glassPos = new Vector2(0, Screen.height-boardSize.y+(boardSize.y-glassSize.y)/2);
	}
	
	public virtual Vector3 GetFingerLoc()
	{
		if (Input.touches.Length <= 0)
		    return Input.mousePosition;
		else
		    return new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, 0);    
	}
	
	public virtual void Update()
	{
		// For active menus, we don't want to catch touch events in the game,
		if (GUIUtility.hotControl!=0)
			return;
		
		// Fetch Input
		if(!Input.GetMouseButton(0) && Input.touches.Length == 0)
			return;
		// A new press only records its start point, so the first drag frame does not jump.
		if(Input.GetMouseButtonDown(0) || (Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Began))
		{
			lastPos = GetFingerLoc();
            return;
		}else if(Input.GetMouseButtonUp(0) || (Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Ended))
		{
			return;
		}else if(Input.GetMouseButton(0) || (Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Stationary))
        {
			Vector3 pos = GetFingerLoc();
			// Dragging left scrolls right. A finger moving from x 500 to 450 adds 50 to the
			// scroll.
			scrollPosition.x = scrollPosition.x + (-pos.x + lastPos.x);
			lastPos = pos;
		}
	}
	
	public virtual void OnGUI(){
		scrollPosition = GUI.BeginScrollView(new Rect(0,0, Screen.width, Screen.height), scrollPosition, new Rect(0,0, bgSize.x, bgSize.y), new GUIStyle(), new GUIStyle());
		GUI.DrawTexture(new Rect(0,0, bgSize.x, bgSize.y), bg);	//图片宽度为3072，高度为768
		for(int i=0; i<menPos.Length; ++i)
		if(menState[i]==0){
			Globals.mySkin.button.normal.background = men[i];
			if(GUI.Button(new Rect(menPos[i].x, menPos[i].y, menSize[i].x, menSize[i].y), string.Empty, Globals.mySkin.button)){
				playSnd(true);
				menState[i] = 1;
				// Subtracts the scroll so the flight starts from where the figure appears on
				// screen, outside the scroll view.
				menFlyPos[i] = menPos[i]-scrollPosition;
			}
		}
		GUI.EndScrollView();
		
		//drawn all part
		GUI.DrawTexture(new Rect(0, Screen.height-boardSize.y, Screen.width, boardSize.y), bar);
		// Shows the glass once seven figures are placed. Pressing it centres the view on the last
		// still-hidden figure in array order.
		if(nMenFound==menPos.Length-1){
			Globals.mySkin.button.normal.background = glass;
			if(GUI.Button(new Rect(glassPos.x, glassPos.y, glassSize.x, glassSize.y), string.Empty, Globals.mySkin.button)){
				for(int i=0; i<menState.Length; ++i)
					if(menState[i]==0)
						scrollPosition.x = menPos[i].x-Screen.width*0.5f;
			}
		}
		Texture2D t = null;
		for(int i=0; i<menPos.Length; ++i){
			if(menState[i]==2)
				t = men[i];
			else{
				if(menState[i]==1){
					//draw something in time
					GUI.DrawTexture(new Rect(menFlyPos[i].x, menFlyPos[i].y, menSize[i].x, menSize[i].y), men[i]);
					// Each OnGUI call moves the figure by 1/progress of the remaining distance. At
					// progress 1 it lands exactly on its slot, and at 0 it counts as found.
					if(menFlyProgress[i]==0){
						menState[i] = 2;
						++nMenFound;
						// All eight found: reports the result, allows saving, unfreezes the player
						// and ends this minigame.
						if(nMenFound==8){
							Globals.game_compare = 1;
							Globals.noSave = false;
							Globals.freezeTheOne = false;
							gameObject.active = false;
						}
					}else{
						menFlyPos[i] += (menBoardPos[i]-menFlyPos[i])/menFlyProgress[i];
						--menFlyProgress[i];
					}
				}
				// Slots for figures not yet placed, including flying ones, show the men_b texture.
				t = men_b[i];
			}
			GUI.DrawTexture(new Rect(menBoardPos[i].x, menBoardPos[i].y, menSize[i].x, menSize[i].y), t);
		}
	}
}
