/*
 * Draws the in-game HUD and the tool (inventory) panel with Unity's immediate-mode GUI, and drives
 * the game clock and the periodic saves. Start splits the toolText asset into one DialogFrame per
 * '#' block, scales every layout rect from a 1024x768 reference, and schedules SetTime and
 * SaveGame. OnGUI draws the top bar and toggles Globals.inToolmenu. While that flag is set,
 * ShowToolPanel rebuilds the owned-tool row from Globals flags each frame, shows the selected
 * tool's text through getToolText, and calls UseTool from its use button. Update lets a mouse or
 * finger drag move the same scrollPosition the panel reads.
 */
using System;
using UnityEngine;

[System.Serializable]
public class menuTool : MonoBehaviour
{
	
	public Camera mainCam;
	public AudioClip openMenu;
	public AudioClip switchMenu;
	public AudioClip pressMenu;
	public AudioClip endMenu;
	public AudioClip sceneBGM;
	public AudioClip btnClick;
	public AudioClip sunDialEffect;
	public AudioClip wineBottleBroken;

	public GUISkin mySkin;
	private GUIStyle myBoxStyle,myBtnStyle;	//顯示dialog用;

	private Rect windowRect;
	private Rect menuBtnRect;
	public Texture2D leftArrow,rightArrow;
	public Texture2D toolsPanel;
	public Texture2D[] toolIcon1,toolIcon2,toolIcon3,toolLampOn;
	public TextAsset toolText;
	/// <summary>
	/// Holds one DialogFrame per '#'-separated block of toolText, in file order, and getToolText
	/// indexes it by tool ID; it stays empty when no toolText is assigned.
	/// </summary>
	private UnityScript.Lang.Array dialogFrameAry = new UnityScript.Lang.Array();
	public Texture2D miniMapBG,toolUsing;
	public Texture2D[] useToolBtn;
	public Texture2D swToolOffBtn, swToolOnBtn,backMainBtn,exitBtn,closeBtn,endCurtain,playerInfoTex;
	public GameObject shipCam,hero;
	private Texture2D swToolBtn;
	private Vector2 scrollPosition = Vector2.zero;
	/// <summary>
	/// Kept in screen coordinates with a top-left origin, which is why Update flips the finger's y
	/// before testing it.
	/// </summary>
	private Rect scrollRect = new Rect(0,0,0,0);	//手指滑動範圍
	/// <summary>
	/// -1 means nothing is selected; each use in ShowToolPanel checks for &gt;= 0 before indexing
	/// tools or icons.
	/// </summary>
	private int selectedTool = -1;
	/// <summary>
	/// Ratio of the real screen to 1024x768; every layout number in this class is in reference
	/// pixels multiplied by it, e.g. a 2048x1536 screen gives (2,2).
	/// </summary>
	private Vector2 scrFactor;
	/// <summary>
	/// ShowToolPanel writes indexes 0 to Globals.toolAmount-1 every frame, so the inspector-set
	/// length must be at least toolAmount.
	/// </summary>
	public bool[] tools;
	/// <summary>
	/// One flag per pair of scenes, indexed by currentSceneIdx/2; scenes 2 to 9 map to entries 1 to
	/// 4.
	/// </summary>
	bool[] levelDegraded = new bool[5]; //切換降階紋理
	private bool startDrag;
	private Vector3 lastPos = Vector3.zero;
	/// <summary>
	/// States 1 and 2 also pick useToolBtn[0] and useToolBtn[1], so that array needs two images.
	/// </summary>
	private int useBtnSW; 				//0=off,1=single on,2 = double on
	/// <summary>
	/// Starts at the full tool count and is replaced by the number actually drawn after each panel
	/// pass; it sets the scroll content width at 100 reference pixels per tool.
	/// </summary>
	private int nToolOwn = Globals.toolAmount;

	public int showResultCounter = -1;	//若>-1(輪詢專用)，代表要顯示結果訊息數秒
	public float oldAlpha;	//計算 jump 效果用
	private bool pepperToken;	//船公司用;
	
	
	public virtual void OnLevelWasLoaded(int level)
	{
		// Only the level whose index equals Globals.s_arCam plays the opening movie; every other
		// level returns at once.
		if(level != Globals.s_arCam) //非相機版
			return;
		//相機版;
		Globals.PlayMovie("opening_1.mp4");
	}
	
	public virtual void LowMemoryHandler()
	{
		// Lowers texture quality by one step at most once per scene pair: in scene 7 the pair is
		// 3, and a later low-memory call in scene 6 or 7 finds levelDegraded[3] set and does
		// nothing.
		if(  Globals.currentSceneIdx <2 || Globals.currentSceneIdx >9 )
			return;
		int sceneIdx = Globals.currentSceneIdx/2; //場景index，以兩個關卡為一單位;
		if(!levelDegraded[sceneIdx])
		{
			QualitySettings.masterTextureLimit++; //降低紋理一階
			Globals.DBG("Sc=" + sceneIdx + "  Decrease texture size to:"+QualitySettings.masterTextureLimit);
			levelDegraded[sceneIdx] = true;
		}

	}
	
	public virtual void Start ()
	{
		// The skin comes from Globals, replacing any inspector value; both styles are references
		// into that shared skin, so later background changes stick on it.
		mySkin = Globals.mySkin;
		myBoxStyle = mySkin.box;
		myBtnStyle = mySkin.button;
		// Written to Globals first so other scripts share the same factor.
		Globals.scrFactor = new Vector2(Screen.width/1024.0f,Screen.height/768.0f);
		scrFactor = Globals.scrFactor;

//***	Start__ParseScenario	*********

		if(toolText)
		{
			UnityScript.Lang.Array rawStringAry = (UnityScript.Lang.Array) toolText.text.Split("\n"[0]);

			UnityScript.Lang.Array removedCommentAry = new UnityScript.Lang.Array();	//每行去回車 & 註解開始點取代
			foreach(string rawLine in rawStringAry)	//遍歷原字串陣列每個字串
			{
				string rawString = rawLine;
				// Blank lines are dropped before stripping, and everything from "//" on is cut, so
				// "abc // note" becomes "abc " and a comment-only line stays as an empty entry;
				// description text cannot contain "//".
				if(rawString.Length > 0)
				{
					int idx = rawString.IndexOf("//");
					if(idx!=-1)
					{
						rawString=rawString.Substring(0,idx);
					}
					removedCommentAry.Add(rawString);	//去註解&回車字串
				}
			}

			// Rejoined with newlines so one '#' block can span several lines.
			string removedCommentString = removedCommentAry.Join("\n");

			//parse _By "#";

			UnityScript.Lang.Array rawBlockAry = (UnityScript.Lang.Array) removedCommentString.Split("#"[0]);
			// Block n becomes frame n, counting the text before the first '#' as block 0, so the
			// block order must match tool IDs.
			foreach(string dialogBlockString in rawBlockAry)
				{
				DialogFrame newFrame = new DialogFrame(dialogBlockString); //解析dialog框文字訊息
				dialogFrameAry.Add(newFrame);
				}
		}
		else
		print("No scenario added on " + this.gameObject.name);
		//***	Start__ParseScenario	*********
		
		windowRect = new Rect((Screen.width - 884 *scrFactor.x)/2,(Screen.height - 527 *scrFactor.y)/2, 884 *scrFactor.x,527 *scrFactor.y); //寬度調到與螢幕等寬居中
		menuBtnRect =  new Rect(213 *scrFactor.x,315 *scrFactor.y, 190 *scrFactor.x, 64 *scrFactor.y);
		// A 750x150 reference strip centred in the window, 75 below its top; it is the drag area
		// for Update, while the scroll view itself uses window-local coordinates.
		scrollRect = new Rect(windowRect.x + (windowRect.width - 750 *scrFactor.x)/2,
		                                 windowRect.y+ 75*scrFactor.y,750 *scrFactor.x,150 *scrFactor.y);

		// SetTime runs at once and then every second; SaveGame first runs after 60 seconds, then
		// every 15.
		InvokeRepeating("SetTime", 0,1);	//每1秒一次;
		InvokeRepeating("SaveGame",60,15);	//每15秒存一次檔
	}

	public virtual void SetTime()
	{
		// Slot 0 follows the device clock; any other slot pins the hour to
		// timeSpeedAry[timeSpeedX] while minutes and seconds keep following the device, e.g. a
		// slot holding 18 shows 18:mm.
		Globals.cHour = (Globals.timeSpeedX==0)?   DateTime.Now.Hour: Globals.timeSpeedAry[Globals.timeSpeedX];
		Globals.cMinute = DateTime.Now.Minute;
		Globals.cSecond = DateTime.Now.Second;
	}

	//frame計次，控制時間流速
	public virtual void AdvanceTime () //狀態3==>狀態1
	{
		// AdvanceTime only moves the slot; cHour changes at the next SetTime tick. From the live
		// clock it picks the first slot after the current hour: with slots 1..3 at 6, 12, 18 and
		// cHour 10, it stops at slot 2; past 18 it wraps to slot 1.
		if (Globals.timeSpeedX == 0) //無限循環間播 : timespeed狀態=0 , announce =0，滑鼠adnounce=0
			{
				for (int i=1; i<Globals.timeSpeedAry.Length; i++) {
					if (Globals.cHour < Globals.timeSpeedAry [i] ) {
						Globals.timeSpeedX = i ; 
						break;}
					if (i == Globals.timeSpeedAry.Length - 1) {Globals.timeSpeedX = 1;}
				}
			}
		else
			{
				// From the last slot it goes back to the live clock when the device hour has
				// passed the shown hour or is still before slot 1's hour, otherwise it wraps to
				// slot 1.
				if (Globals.timeSpeedX == Globals.timeSpeedAry.Length-1 )//狀態3 ==>狀態1
					if (Globals.cHour < DateTime.Now.Hour || Globals.timeSpeedAry [1] > DateTime.Now.Hour)
					{Globals.timeSpeedX=0;}
					else {Globals.timeSpeedX=1;}
				else//狀態1 =>狀態2 =>3
					{
						// From a middle slot it returns to the live clock if the real hour already
						// lies between the shown hour and the next slot's hour, otherwise it steps
						// on.
						if (Globals.cHour < DateTime.Now.Hour && Globals.timeSpeedAry[Globals.timeSpeedX+1]>DateTime.Now.Hour)
								{Globals.timeSpeedX=0;}
						else{ Globals.timeSpeedX += 1;}
					}
			}
		RealtimeSunlight.initOK=false;
		}

	public virtual void SaveGame () //每15秒存一次
	{
		// Saves only in odd scene indexes above s_arCam, outside player region 1, and never while
		// Globals.noSave is set.
		if (Globals.currentSceneIdx > Globals.s_arCam && Globals.currentSceneIdx % 2 == 1 && Globals.playerRegion != 1 && !Globals.noSave) //存入記錄
			Globals.SaveGame ();
	}


//********	useTool	**********	
	//使用10裡點Icon後的個別使用結果;
	public virtual void UseTool (int toolID)
	{
		// With a zero offset the case labels are the raw tool IDs, so their unsorted order in the
		// switch has no effect.
		const int zID = 0;
	//*** Version 4 =寶圖隨身 (沒海圖道具) ***
		if (Globals.game_treasureOn) {
		//檢查是否為寶圖中;
			Globals.DBG("use tool:treasureOn:" +toolID);
			// In treasure mode, every tool use sets this flag and closes the menu before the
			// per-tool case runs.
			Globals.game_treasureUseTool = true;
			Globals.inToolmenu= false;

		} else
			Globals.game_treasureUseTool = false;

		switch (toolID) {
		case zID+0://0	"手錶";
			break;
		case zID+1://1	"探測器";
			// While detectorOn is set, ShowToolPanel draws the detector with the in-use overlay.
			Globals.detectorOn = !Globals.detectorOn;

			break;
		case zID+39://39	"海龍指北針";
			break;

		case zID+3://3	"殘破紙片";
			break;
		case zID+4://4	"當地服飾";
			// Clothing indexes 0, 3 and 2 match the Globals.dress checks that mark tools 4, 12 and
			// 20 as worn; each change is saved at once.
			Globals.ChangeCloth (0);
			Globals.SaveGame();
			break;
		case zID+5://5	"皮帶";
			break;
		case zID+6://6.	"信件";
			break;
		case zID+7://7	"黑色墨水";
			break;
		case zID+8://8	"暗語密匙";
			break;
		case zID+9://9	"打火石與蜜蠟片";
			Globals.game_avatar_lampON = !Globals.game_avatar_lampON;
			break;
		case zID+10://10	"舊襯衫";
			break;
		case zID+11://11	"舊褲子";
			break;
		case zID+12://12	"紅紗裙";
			Globals.ChangeCloth (3);
			Globals.SaveGame();
			break;
		case zID+13://13	"紅辣椒";
			break;
		case zID+14://14	"香腸";
			break;
		case zID+15://15	"珊瑚樂器";
		//*** Version 4 =寶圖隨身道具 ***
			if (Globals.game_treasureOn) {
				// Coral, bangle and pearl only act while a treasure map is open; elsewhere they do
				// nothing.
				Globals.game_treasureMatchCoral = 1;
				Globals.inToolmenu = false ;
			}
			break;
		case zID+16://16	"桂皮";
			break;
		case zID+17://17	"官府印章";
			break;
		case zID+18://18	"通行證";
			break;
		case zID+19://19	"葡萄酒";
			// Clearing tool_wine removes the bottle from the row on the next panel frame; the
			// sound needs soundSW, an AudioSource and the clip.
			Globals.tool_wine = false;	//2009/4/16
			Globals.inToolmenu = false ;
			if(Globals.soundSW && audio && wineBottleBroken)
				audio.PlayOneShot(wineBottleBroken);
			// The broken-bottle fact is only recorded once info_poorTellPaperLoc is already set.
			if(Globals.info_poorTellPaperLoc)
				Globals.info_wineBottleBroken=true;
			break;
		case zID+20://20	"古紗衣";
			Globals.ChangeCloth (2);
			Globals.SaveGame();
			break;
		case zID+21://21	"繪畫材料";
			break;
		case zID+22://22	"李氏香梳";
			break;
		case zID+23://23	"鈴鐺手環";
		//*** Version 4 =寶圖隨身道具 ***
			if (Globals.game_treasureOn) {//檢查是否為寶圖中;
				Globals.game_treasureMatchBangle = 1;
				Globals.inToolmenu= false; //把選單關掉;
			}
			break;
		case zID+24://24	"地圖石";
			//**	magic_stone ver.2	**
			Globals.game_magic_stone = 3; //讓地圖指想有反應
			Globals.inToolmenu= false; //把選單關掉
			break;
		case zID+25://25	"皇家古珠";
		//*** Version 4 =寶圖隨身道具 ***
			if (Globals.game_treasureOn) {	//檢查是否為寶圖中
				Globals.game_treasureMatchPearl = 1;
				Globals.inToolmenu = false ;
			}
			break;
		case zID+26://26	"神廟圖";
			break;
		case zID+27://27	"梳組";
			break;
		case zID+28://28	"帝王珠";
			break;
		case zID+29://29	"陶器";
			break;
		case zID+30://30	"紅色花";
			break;
		case zID+31://31	"藏地圖";
			break;
		case zID+32://32	"金胸針";
			break;
		case zID+33://33	"原始地圖";
			break;
		case zID+34://34	"信
			break;
		case zID+35://35	"饅頭";
			break;
		case zID+36://36	"黃金珠";
			break;
		case zID+37://37	"標記";
			break;
		case zID+38://38	"手抄本";
			break;
		case zID+2://2	"日晷";
		// Its use button stays up after use, so the sundial can be used again and again, stepping
		// the time slot each time.
		Globals.SetNewPositionFadeAudio (Globals.myPos, true, sunDialEffect);
		AdvanceTime ();
			break;
		case zID+40://40	"探測器零件";
			break;
		case zID+41://41	"旅店魚骨";
			break;
		case zID+42://42	"情書";
			break;
		case zID+43://43	"拒絕信";
			break;
		}//switch
		}//useTool  

		public virtual Vector3 GetFingerLoc(){
		// Returns the first touch when any exist, else the mouse, both in bottom-left-origin
		// screen pixels with z 0.
		if(Input.touches.Length > 0)
			return new Vector3(Input.touches[0].position.x,Input.touches[0].position.y,0);
		else
			return Input.mousePosition;
		}
		
	public virtual void Update(){ //滑動
		Vector3 fingerPos =GetFingerLoc();
		// With nothing held, startDrag is kept unchanged.
		if(!Input.GetMouseButton(0) && Input.touches.Length == 0 )
			return;
		// Leaving the strip cancels the drag, so it must restart inside it.
		if(!scrollRect.Contains(new Vector2(fingerPos.x,Screen.height - fingerPos.y)))
		{
			startDrag = false;
			return;
		}
		
		// Press and release frames only set or clear startDrag; moving frames scroll by the
		// finger's travel, e.g. 500 to 480 adds 20 and reveals tools further right.
		if(Input.GetMouseButtonDown(0) || (Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Began))
		startDrag = true;
		else if(Input.GetMouseButtonUp(0) || (Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Ended))
		startDrag = false;
		else if(startDrag && (Input.GetMouseButton(0) || (Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Moved)) )
		scrollPosition.x += -fingerPos.x + lastPos.x;
		// Updated on every frame inside the strip, including the press frame, so the first move is
		// measured from the press point.
		lastPos = fingerPos;
	}
	
	/// <summary>
	/// Window callback from OnGUI, so all rects here are relative to windowRect.
	/// </summary>
	public virtual void ShowToolPanel(int windowID){	//道具訊息window

		// A 716-pixel view over nToolOwn*100 pixels of content; blank styles are passed for both
		// scrollbars.
		scrollPosition = GUI.BeginScrollView(new Rect((windowRect.width - 716 *scrFactor.x)/2, 100 *scrFactor.y, 716 *scrFactor.x, 100 *scrFactor.y),scrollPosition, new Rect(0,0,nToolOwn * 100 *scrFactor.x, 100 *scrFactor.y),new GUIStyle(),new GUIStyle() );

		// Slot index of owned tools, so icons pack without gaps: the third owned tool sits at x =
		// 200 reference pixels.
		int count = 0;	//道具計數器;
		for (int i =0; i< Globals.toolAmount; i++) {
			const int z = 0;
		// Maps each tool ID to its ownership flag; 21, 34 and 39 are never shown, 4 always is, and
		// shirts, pants and red flowers are owned while their counts are above zero.
		switch (i) {
		case z + 0://0	"手錶";
			tools [i] = Globals.tool_watch;
			break;
		case z + 1://1	"探測器";
			tools [i] = Globals.tool_detector;
			break;
		case z + 39://39	"海龍指北針";
			tools [i] = false;
			break;
		case z + 3://3	"殘破紙片";
			tools [i] = Globals.tool_piece;
			break;
		case z + 4://4	"當地服飾";
			tools [i] = true;
			break;
		case z + 5://5	"皮帶";
			tools [i] = Globals.tool_clay;
			break;
		case z + 6://6.	"信件";
			tools [i] = Globals.tool_letter;
			break;
		case z + 7://7	"黑色墨水";
			tools [i] = Globals.tool_ink;
			break;
		case z + 8://8	"暗語密匙";
			tools [i] = Globals.tool_hintPaper;
			break;
		case z + 9://9	"打火石與蜜蠟片";
			tools [i] = Globals.tool_lampFlint;
			break;
		case z + 10://10	"舊襯衫";
			tools [i] = Globals.tool_shirts > 0 ;
			break;
		case z + 11://11	"舊褲子";
			tools [i] =  Globals.tool_pants >0 ;
			break;
		case z + 12://12	"紅紗裙";
			tools [i] = Globals.tool_liter;
			break;
		case z + 13://13	"紅辣椒";
			tools [i] = Globals.tool_pepper;
			break;
		case z + 14://14	"香腸";
			tools [i] = Globals.tool_sausage;
			break;
		case z + 15://15	"珊瑚樂器";
			tools [i] = Globals.tool_coral1;
			break;
		case z + 16://16	"桂皮";
			tools [i] = Globals.tool_cinnamon;
			break;
		case z + 17://17	"官府印章";
			tools [i] = Globals.tool_seal;
			break;
		case z + 18://18	"通行證";
			tools [i] = Globals.tool_pass;
			break;
		case z + 19://19	"葡萄酒";
			tools [i] = Globals.tool_wine;
			break;
		case z + 20://20	"古紗衣";
			tools [i] = Globals.tool_luxClothes;
			break;
		case z + 21://21	"繪畫材料";
			tools [i] = false;
			break;
		case z + 22://22	"李氏香梳";
			tools [i] = Globals.tool_leeComb;
			break;
		case z + 23://23	"鈴鐺手環";
			tools [i] = Globals.tool_bangle;
			break;
		case z + 24://24	"地圖石";
			tools [i] = Globals.tool_mapStone;
			break;
		case z + 25://25	"皇家古珠";
			tools [i] = Globals.tool_pearl1;
			break;
		case z + 26://26	"神廟圖";
			tools [i] = Globals.tool_bangleComplete;
			break;
		case z + 27://27	"梳組";
			tools [i] = Globals.tool_coral4;
			break;
		case z + 28://28	"帝王珠";
			tools [i] = Globals.tool_pearl3;
			break;
		case z + 29://29	"陶器";
			tools [i] = Globals.tool_china;
			break;
		case z + 30://30	"紅色花";
			tools [i] = (Globals.tool_redflower > 0 ) ;
			break;
		case z + 31://31	"藏地圖";
			tools [i] = Globals.tool_gaoMap;
			break;
		case z + 32://32	"金胸針";
			tools [i] = Globals.tool_goldPin;
			break;
		case z + 33://33	"原始地圖";
			tools [i] = Globals.tool_map;
			break;
		case z + 34://34	"信
			tools [i] = false;
			break;
		case z + 35://35	"饅頭";
			tools [i] = Globals.tool_bun;
			break;
		case z + 36://36	"黃金珠";
			tools [i] = Globals.tool_goldPearl;
			break;
		case z + 37://37	"標記";
			tools [i] = Globals.tool_mark;
			break;
		case z + 38://38	"手抄本";
			tools [i] = Globals.tool_paper2;
			break;
		case z + 2://2	"日晷";
			tools [i] = Globals.tool_sundial;
			break;
		case z + 40://40	"探測器零件";
			tools [i] = Globals.tool_detectorPlate;
			break;
		case z + 41://41	"旅店魚骨";
			tools [i] = Globals.tool_hotelFish;
			break;
		case z + 42://42	"情書";
			tools [i] = Globals.tool_loveLetterSend;
			break;
		case z + 43://43	"拒絕信";
			tools [i] = Globals.tool_loveLetterRejected;
			break;
		}//switch
		
			if (tools [i]) {

				Texture2D tx = null;
				// A lit lamp uses toolLampOn[0] or [1]; other tools use toolIcon1 when unselected
				// and toolIcon2 when selected, both indexed by tool ID.
				if (i == 9 && Globals.game_avatar_lampON)//加Lamp紅字射出效果，變開啟打火石狀態
					tx = (selectedTool != i) ? toolLampOn [0] : toolLampOn [1];
				else
					tx = (selectedTool != i) ? toolIcon1 [i] : toolIcon2 [i];

				// Marks tools in use: the worn outfit, a lit lamp or a running detector; && binds
				// before ||, so the first test is dress 0 with tool 4.
				if (Globals.dress == 0 && i == 4 || //檢查是哪個道具使用中會conflict的UI表現，再show用
						(Globals.dress == 2 && i == 20) || 			//當前選定，若與該道具衝突，則有特別顯示設定;
						(Globals.dress == 3 && i == 12) ||
						(i == 9 && Globals.game_avatar_lampON) ||
						(i == 1 && Globals.detectorOn) ) {
					// The icon is drawn under a button whose background is the toolUsing overlay.
					GUI.DrawTexture (new Rect (100 * count * scrFactor.x, 5 * scrFactor.y, 92 * scrFactor.x, 92 * scrFactor.y), tx);
					//是被使用中道具;
					myBtnStyle.normal.background = toolUsing;
					if (GUI.Button (new Rect (100 * count * scrFactor.x, 5 * scrFactor.y, 92 * scrFactor.x, 92 * scrFactor.y), "", myBtnStyle)) //點入閱讀详情
					{
						selectedTool = i;
						Globals.DBG ("enter1=" + i);
						// Tapping an in-use detector or lamp offers the second button image; worn
						// clothing gets no use button.
						switch (i) {
						case 1: //探測器->開或關
							useBtnSW = 2;
							break;
						case 9://燈具半透明效果開和關
							useBtnSW = 2;
							break;
						default:
							useBtnSW = 0;
							break;
						}
						Globals.DBG ("useBtnSW=" + useBtnSW);
					}
				} else {
					myBtnStyle.normal.background = tx;
					if (GUI.Button (new Rect (100 * count * scrFactor.x, 5 * scrFactor.y, 92 * scrFactor.x, 92 * scrFactor.y), "", myBtnStyle)) //點入閱讀详情
					{
						selectedTool = i;
						Globals.DBG ("enter2=" + i);
						// Listed tools offer the first button image; all others show only their
						// text.
						switch (i) { //顯示道具訊息;
						case 1: //探測器
						case 4: //當地服飾
						case 9: //打火石與密ََ蠟片
						case 12: //紅纱裙
						case 20: //古纱衣
						case 15:
						case 17:
						case 19:
						case 22:
						case 23: //鈴鐺手環;
						case 24: //地圖石
						case 25: //皇家古珠
						case 27:
						case 29:
						case 37:
						case 38: //手抄本
							useBtnSW = 1;
							break;
						case 2: //日晷，可使用無需返回
							useBtnSW = 1;
							break;
						default: //其餘道具則無
							useBtnSW = 0;
							break;
						}
						Globals.DBG ("useBtnSW=" + useBtnSW);
					}
				}
				count ++;
			}//toolOn
		}
		GUI.EndScrollView();
		// Set after the loop, so the scroll width lags one frame behind a change in owned tools.
		nToolOwn = count;	//目前持有道具
		
		// The selection survives losing the tool, but its details stay hidden until it is owned
		// again.
		if(selectedTool >=0 && tools[selectedTool])
		{
			//绘制图片
			Texture2D detailIcon = (selectedTool == 9 && Globals.game_avatar_lampON) ? toolLampOn[2] : toolIcon3[selectedTool];	//多出來的大紅字圖;
			if (detailIcon)
				GUI.DrawTexture(new Rect((windowRect.width - 720 *scrFactor.x)/2,236*scrFactor.y,195 *scrFactor.x,176 *scrFactor.y),detailIcon);
			else
			Globals.DBG("show item error:" + selectedTool);
			
			//绘制数量信息，腰带x皮帶，件
			int heldCount = 0;
			// Only shirts, pants, paintings and red flowers show a count; other tools leave it at
			// 0 and no label is drawn.
			if(selectedTool==10)
				heldCount = Globals.tool_shirts;
			else if(selectedTool==11)
				heldCount = Globals.tool_pants;
			else if(selectedTool==21)
				heldCount = Globals.tool_painting;
			else if(selectedTool==30)
				heldCount = Globals.tool_redflower;
			
			if(heldCount>0)
				GUI.Label(new Rect((windowRect.width - 720 *scrFactor.x)/2, 390 *scrFactor.y,195 *scrFactor.x,50 *scrFactor.y),"共" + heldCount + "件",Globals.mySkin.label);
			
			//说明项
			mySkin.box.normal.background = null;
			// Clearing the box background changes the shared skin for every later user of it.
			GUI.Box(new Rect((windowRect.width - 720 *scrFactor.x)/2+200 *scrFactor.x, 236*scrFactor.y,550 *scrFactor.x,176 *scrFactor.y),getToolText(selectedTool),mySkin.box);
		}//if(selectedTool >=0)
		
		//ScrollView的左右按钮
		myBtnStyle.normal.background = leftArrow;
		// RepeatButton fires on every frame it is held, moving 30 reference pixels per frame.
		if (GUI.RepeatButton(new Rect(28 *scrFactor.x, 114*scrFactor.y,42 *scrFactor.x,60 *scrFactor.y), "",myBtnStyle))
		scrollPosition = new Vector2(scrollPosition.x - 30 *scrFactor.x,0);
		myBtnStyle.normal.background = rightArrow;
		if (GUI.RepeatButton(new Rect(815 *scrFactor.x, 114*scrFactor.y,42 *scrFactor.x,60 *scrFactor.y), "",myBtnStyle))
		scrollPosition = new Vector2(scrollPosition.x + 30 *scrFactor.x,0);
		
		//UseTool button的显示和功能
		if(useBtnSW > 0 && selectedTool >= 0 && tools[selectedTool])
		{
			myBtnStyle.normal.background = useToolBtn[useBtnSW-1];
			if (GUI.Button (new Rect(windowRect.width/2 - 220 *scrFactor.x,434 *scrFactor.y,440 *scrFactor.x,72 *scrFactor.y),"",myBtnStyle))
			{//使用快捷鍵按鈕
				// Needs an AudioSource on this object whenever soundSW is on.
				if(Globals.soundSW)audio.PlayOneShot(btnClick);
				UseTool(selectedTool);
				// Detector and lamp swap states with 3 - useBtnSW, 1 to 2 and 2 to 1; other tools
				// lose the button after one use, except the sundial.
				if(selectedTool == 1 || selectedTool == 9) //探測器、燈具
				useBtnSW = 3- useBtnSW;
				else if(useBtnSW == 1 && selectedTool != 2) //用完關閉功能;
				useBtnSW = 0;
			}
		}
		myBtnStyle.normal.background = closeBtn;
		if(GUI.Button (new Rect(796*scrFactor.x, 7 *scrFactor.y,66 *scrFactor.x,66 *scrFactor.y),"",myBtnStyle)) {
				if(Globals.soundSW)audio.PlayOneShot(btnClick);
				// Only clears the flag; OnGUI stops opening the window on the next pass.
				Globals.inToolmenu = false; //close; 
			}
	}	//ShowToolPanel
	
	public virtual void  OnGUI (){
		// Nothing, including the tool button, is drawn during the main menu or the buy screen.
		if(Globals.inMainmenu || Globals.showBuy) //不在遊戲狀態，則不出月亮黃金和工具鈕
			return;
		
//Show 上方Info bar ,不要titleClick不play;
		GUI.DrawTexture(new Rect(Screen.width/2-237*scrFactor.x,0, 474*scrFactor.x,54*scrFactor.y),playerInfoTex);
		myBtnStyle.normal.background = null;
		// GUI.Button sits before the debug test so the money button is drawn in every build; only
		// debug builds add 1000 per click.
		if(GUI.Button(new Rect(Screen.width/2-130 *scrFactor.x, 6 *scrFactor.y,120 *scrFactor.x, 35 *scrFactor.y),""+Globals.money,mySkin.button)
				&& Globals.isDebug)
		Globals.money+= 1000;
		
		// Minutes are zero-padded and hours are not, e.g. 9:05.
		if(GUI.Button(new Rect(Screen.width/2+35 *scrFactor.x, 6 *scrFactor.y,120 *scrFactor.x, 35 *scrFactor.y),""+Globals.cHour+((Globals.cMinute<10)?":0":":")+ Globals.cMinute,Globals.mySkin.button)
				&& Globals.isDebug) //測試用,推進時間
		AdvanceTime();
		// This blank button leaves for the s_End scene without saving or playing a sound.
		if(GUI.Button(new Rect(Screen.width/2-190 *scrFactor.x, 6 *scrFactor.y,70 *scrFactor.x, 35 *scrFactor.y),"",mySkin.button))
			Globals.SwitchScene2(Globals.s_End);

//* 旅店放辣椒 ==退 
		if(Globals.playerRegion==1 && Globals.info_dockPepper
				&& (!Globals.tool_pepper || Globals.pepperToken)
				&& !Globals.info_hamGet && Globals.info_meatNeedPepper)
		{ //在房間，拿到魚之前;
			
			//用的魚的底圖，配合返回鈕;
			GUI.DrawTexture(new Rect(Screen.width*0.915f-70 *Globals.scrFactor.x, Screen.height*.4f-206 *Globals.scrFactor.y, 
			         139*Globals.scrFactor.x,412*Globals.scrFactor.y),miniMapBG);
			myBtnStyle.normal.background = exitBtn;
			// Teleports the hero to a fixed point; else clears Globals.pepperToken whenever these
			// conditions fail.
			if(GUI.Button(new Rect(10,210*Globals.scrFactor.y,
			                                exitBtn.width*Globals.scrFactor.x,exitBtn.height*Globals.scrFactor.y),"",myBtnStyle))
				hero.transform.position = new Vector3(-85.86869f,1.6f,19.83749f);//離開碼頭回到旅館裡;
		}
		else
			Globals.pepperToken = false;
//*******pepper to ship end
		
		//**	tool btn	**
		
		swToolBtn = (!Globals.inToolmenu)? swToolOffBtn : swToolOnBtn;
		myBtnStyle.normal.background = swToolBtn;
		// One top-left button opens and closes the panel, with a different sound for each.
		if(GUI.Button(new Rect(0,0,190*scrFactor.x,64*scrFactor.y),"",myBtnStyle)) //工具sel按鈕
			{
			if(!Globals.inToolmenu)
				{
				if(Globals.soundSW)audio.PlayOneShot(switchMenu);
					Globals.inToolmenu = true; //open; 
				}
			else
				{
				if(Globals.soundSW)audio.PlayOneShot(endMenu);
					Globals.inToolmenu = false; //close; 
				}
			}

			//背景圖不是靠import texture秀出，本例是ToolPanel window方式設定
		if(Globals.inToolmenu)
			{
				mySkin.window.normal.background = toolsPanel;
				// Window ID 0 calls ShowToolPanel, whose background is the tools panel image set
				// on the shared skin.
				GUI.Window(0,windowRect,ShowToolPanel, "",mySkin.window);
			}
		
		myBtnStyle.normal.background = backMainBtn;
		// The button is only built while the menu is closed; the else branch runs when the menu is
		// open or the button was not clicked, so the debug buttons appear in both cases.
		if(!Globals.inToolmenu && GUI.Button(new Rect(Screen.width-190*scrFactor.x,0,190*scrFactor.x,64*scrFactor.y),"",myBtnStyle))
			{
			if(Globals.soundSW)audio.PlayOneShot(btnClick);
			Globals.MainMenu();
			Globals.SwitchScene2(Globals.s_End);
			}
		else 
			{
			if(Globals.isDebug && GUI.Button(new Rect(10,80,100*scrFactor.x,30*scrFactor.y),
			                    "Device:" + Globals.deviceModel))
				Globals.deviceModel = (Globals.deviceModel +1) %4;	//切換模擬機種;
			
			if(Globals.isDebug && Globals.currentSceneIdx < Globals.s_Dungeon && GUI.Button(new Rect(10,Screen.height/3,50 *scrFactor.x,30 *scrFactor.y), "SC:"+Globals.currentSceneIdx))
			{
				// Cycles scene indexes mod 10 and lifts any result below s_CityOut up to it, e.g.
				// 9 becomes 0 and then s_CityOut; the target's starter inventory and money are set
				// before switching.
				int sceneID=(Globals.currentSceneIdx+1)%10;
				//限制切換範圍;
				if(sceneID<Globals.s_CityOut)
					sceneID = Globals.s_CityOut;
				if (sceneID == Globals.s_CityOut)
				{
					Globals.tool_ship = true;
					Globals.tool_watch = true;
					Globals.tool_detector = false;
					Globals.tool_sundial = true;
				}
				else if (sceneID == Globals.s_CityIn) //杭州
				{
					Globals.tool_ship=true;
					Globals.tool_watch=true;
					Globals.tool_detector=false;
					
					Globals.tool_liter=true;							//	紅纱
					Globals.tool_pants=1;								//	裤子
					Globals.tool_lampFlint=true;						//	打火石
					
					Globals.tool_letter=true;							//	信
					Globals.tool_piece=false;							//	纸片
					Globals.tool_ink=false;								//	墨水
					
					Globals.tool_clay=true;								//	腰带
					Globals.tool_mark=true;								//	标记
					Globals.tool_seal=true;								//	印鉴
					
					Globals.tool_coral1=true;							//	珊瑚笛
					Globals.tool_cinnamon=true;							//	桂皮
					
					Globals.money=400;
					Globals.info_cinnamonDemand = true; //要桂皮
				}
				else if (sceneID == Globals.s_Gao) //	高忠宪父
				{
					Globals.tool_letter=true;							//	古文书
					Globals.tool_seal=true;								//	印章
					Globals.tool_lampFlint=true;						//	打火石
					Globals.tool_coral4=true;							//	小梳
					Globals.tool_bangleComplete=true;					//	回真寺之碟
					Globals.tool_china=true;							//	陶瓷碟
					Globals.tool_mapStone=true;							//	地图石
					Globals.money=4000;
				}
				else if (sceneID == Globals.s_Dungeon) //	龙牢
				{
					Globals.tool_letter=true;							//	古文书
					Globals.tool_seal=true;								//	印章
					Globals.tool_lampFlint=true;						//	打火石
					Globals.tool_coral4=true;							//	小梳
					Globals.tool_china=true;							//	陶瓷碟
					Globals.tool_paper2=true;							//	手抄本卷末
					Globals.money=4000;
				}
				Globals.SwitchScene2(sceneID);
			}
			}
	}//OnGUI

	public virtual string getToolText(int toolID)
	{
		// Picks the line at Globals.toolTextIdx[toolID] from that tool's block and returns ".."
		// with a debug log when the block or the line is missing.
		string text;
		//以說明內容來作為判讀
		if(toolID < dialogFrameAry.length)
		{
		DialogFrame workingFrame = (DialogFrame) dialogFrameAry[toolID];
		int talkIdx = Globals.toolTextIdx[toolID];
		if(talkIdx >= workingFrame.displayLines.length)
			{
				Globals.DBG("Tool: " + toolID+" text index:"+talkIdx+" error!");
				text =".." ;
			}
		else	//正常顯示;
			{
			text = (string) (workingFrame.displayLines[talkIdx]);
			}
		}
		else
			{
			Globals.DBG("Tool: " + toolID+" text error!");
			text = ".." ;
			}
		return text;
	
	}
}
