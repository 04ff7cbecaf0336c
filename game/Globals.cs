/*
 * Holds the whole game's shared state as static fields: scene ids and limits, UI textures and
 * skins, story flags, minigame progress and inventory flags, all read and written directly by
 * other scripts. Init runs once per session to detect the platform, restore audio settings, scale
 * GUI fonts to the screen and load textures. SetGameStatus then either resets every field to
 * new-game values or reloads it from PlayerPrefs, and SaveGame writes the same keys back.
 * StartNewGame and ContinueGame chain those steps into a scene load through the SwitchScene
 * methods, which record the target placement for other code to apply.
 */
using System;
using System.Collections;


/// <summary>
/// Besides the static store, the class is a MonoBehaviour, so an instance placed in a scene
/// receives OnGUI calls and can run the instance method mySetVisible. Every other member is static
/// and shared across scenes.
/// </summary>
[Serializable]
public class Globals : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Purchase counts read from the PlayerPrefs keys iap1 and iap2 in SetGameStatus. On a reset
    /// they set the starting money: for example iap1=1 and iap2=2 give 50000+300000+10000 = 360000.
    /// </summary>
    public static int iap1;
    public static int iap2;
    public static bool showBuy;
    public static bool canBuy;
    public static bool downloadStarted;

    /// <summary>
    /// Scene indices passed to Application.LoadLevel. s_Init and s_arCam share the value 1, so any
    /// comparison against one also matches the other.
    /// </summary>
    public static int s_Init=1;
    public static int s_arCam=1;
    public static int s_CityOut=2;
    public static int s_CityIn=4;
    public static int s_Gao=6;
    public static int s_Dungeon=8;
    public static int s_End=10;
    /// <summary>
    /// Upper bound for every SwitchScene method: ids outside 1..15 are refused with -1 before any
    /// state changes.
    /// </summary>
    public static int maxSceneID=15;
    /// <summary>
    /// Length of the toolTextIdx array created on a new game.
    /// </summary>
    public static int toolAmount=44;
    /// <summary>
    /// Length of game_puzzle_pieces, which is rebuilt with 13 false entries on every SetGameStatus
    /// call.
    /// </summary>
    public static int game_puzzlePieceCount = 13;
    public static int price_cityOut=10000;
    public static int price_leeOut=50000;
    public static int price_gaoOut=20000;
    public static int price_treasureOut=20000;
    /// <summary>
    /// Base of the starting money on a new game, before purchase bonuses and tapMoney are added.
    /// </summary>
    public static int initMoney=10000;
    /// <summary>
    /// Init stores a boxed bool here, the result of comparing the platform with IPhonePlayer, so
    /// readers must cast it or compare it as an object.
    /// </summary>
    public static System.Object isIOS;
    /// <summary>
    /// When true, PlayMovie returns without playing anything, which also skips the ending movie
    /// started from SwitchScene2.
    /// </summary>
    public static bool isKBD;
    /// <summary>
    /// Init changes this to 2 on Android; other platforms keep 3.
    /// </summary>
    public static int deviceModel=3;
    public static bool useGoodWater=true;
    public static bool isDebug;
	// hint ========================================
    public static string hintColorBegin="[c 01F573FF]";
    public static string hintColorEnd="[c ?]";
    public static int ipad2x=1;
    // GUI control ========================================
    public static UnityEngine.Vector2 scrFactor = new UnityEngine.Vector2(1f,1f);
    public static bool GC_ON;
    /// <summary>
    /// Loaded from the resources hud and GameGUISkin in Init, which also sets their box, button and
    /// label font sizes from scrFactor.
    /// </summary>
    public static UnityEngine.GUISkin mySkin;
    public static UnityEngine.GUISkin joeSkin;
    /// <summary>
    /// Dialog textures loaded once in Init from named resources; they stay null until Init has run.
    /// </summary>
    public static UnityEngine.Texture2D meSayTex;
    public static UnityEngine.Texture2D heSayTex;
    public static UnityEngine.Texture2D objSayTex;
    public static UnityEngine.Texture2D contDialogBtnTex;
    public static UnityEngine.Texture2D endDialogBtnTex;
    public static UnityEngine.Texture2D optionDialogBtnTex;
    public static bool initHeading;
    public static bool noSave;
    public static bool buyingIAP1Btn;
    public static bool buyingTapjoyBtn;
    public static bool buyingIAP2Btn;
    public static int adType;
	public static bool enableFreeze=true;
	public static int renderDist=1000;// any distance will be visible
    public static int animDist=1000;// make animation capable
    public static int actDist=1000;// make object can be touched
	public static int renderDist0=1000;
	public static int animDist0=1000;
	public static int actDist0=3;
    public static int menuState=0;
    /// <summary>
    /// Cut-scene id drawn by OnGUI; a negative value means nothing is drawn. Each SwitchScene
    /// method sets it to the target scene id, with s_End replaced by s_Init.
    /// </summary>
    public static int showCut=-1;
    public static int maxBtnWidth=700;
    public static bool transactionCompleted=true;
    /// <summary>
    /// Guard for Init: once true, later Init calls return at once, so a second call neither reloads
    /// textures nor recomputes scrFactor.
    /// </summary>
    public static bool globalsInited=false;
    public static bool inGame=false;
    public static bool inMainmenu;
    // game stats ========================================
    public static bool introVideoPlayed = false;
    /// <summary>
    /// Cleared by every scene switch, every instant position change and every SetGameStatus call.
    /// </summary>
    public static bool freezeTheOne = false;
    public static bool freezeTheOnePosition = false;
    public static bool freezeTheOneRotation = false;
    public static bool inToolmenu = false;
    /// <summary>
    /// Reset to -1 on every SetGameStatus call and not saved.
    /// </summary>
    public static int endResult=-1;
    /// <summary>
    /// posChange and rotChange tell other scripts that myPos, and for rotChange also myYRot, hold a
    /// new placement to apply. SwitchScene and SetNewPosition set only posChange; SwitchScene1 and
    /// SetNewPosition1 set both.
    /// </summary>
    public static bool rotChange = false;
    public static bool posChange = false;
    /// <summary>
    /// Read from the gameSaved key in Init and set true by SaveGame, so it records whether a saved
    /// game exists.
    /// </summary>
    public static bool gameSaved = false;
    public static bool isIAPok = false;

    /// <summary>
    /// Five slots, indexed by the cut id halved. Init loads slots 1 to 4 and reuses the slot 4
    /// texture for slot 0.
    /// </summary>
    public static UnityEngine.Texture2D[] cutScene;
    public static UnityEngine.Texture2D infoBoxTex;
    public static UnityEngine.Texture2D messageBarTex;
    public static UnityEngine.Texture2D intro;

    public static float fpsCnt=0.122f;
    /// <summary>
    /// Clock values taken in Init from the system clock, unless timeSpeedX picks a fixed hour from
    /// timeSpeedAry.
    /// </summary>
    public static int cHour=-1;
    public static int cMinute;
    public static int cSecond;
    /// <summary>
    /// Hours chosen by timeSpeedX, where index 0 means the real hour is used. For example
    /// timeSpeedX=2 gives cHour=11. timeSpeedX must stay within 0..4 to index this array.
    /// </summary>
    public static int[] timeSpeedAry={0,5,11,18,23};
    public static int timeSpeedX;
    /// <summary>
    /// Object named myFader, looked up in Init and again by any method that finds this field null.
    /// </summary>
    public static UnityEngine.GameObject fader;
    public static bool onDialog = false;
    public static bool lockWindow = false;
    public static bool controlSW = false;
    // money ========================================
    public static int money = 0;
    public static int cityGold = 50;
    // first class player motions ========================================
    public static int dress = 0;//dress: 0-initial1,1-initial2,2-keeper,3-map,4-beggar,5-rich
    /// <summary>
    /// Build index of the current scene. SaveGame stores it and ContinueGame uses it to choose
    /// where to return.
    /// </summary>
    public static int currentSceneIdx=0;
    /// <summary>
    /// Player placement carried between scenes. SetGameStatus sets it to (0,0,1) with rotation 0 on
    /// a new game, or reloads it from the save.
    /// </summary>
    public static UnityEngine.Vector3 myPos;
    public static float myYRot=0;
    public static bool stealth = false;
    /// <summary>
    /// SwitchScene2 resets the game and plays the ending movie on entering s_End only when this is
    /// true.
    /// </summary>
    public static bool win = false;
    // targets ========================================
    public static bool begin = false;
    /// <summary>
    /// Audio switches. LoadSetup treats a missing key as true, so a first run starts with both on.
    /// </summary>
    public static bool musicSW=true;
    public static bool soundSW=true;
    public static bool joyTiltSW=true;
    /// <summary>
    /// The new-game reset in SetGameStatus overwrites this initializer with (0,0,1).
    /// </summary>
    public static UnityEngine.Vector3 targetPos=new UnityEngine.Vector3(-193,4.5f,62);
    public static int bag = 0;
    public static bool bill1 = false;
    public static int hotel = 0;
    public static bool pepperToken = false;
    /// <summary>
    /// Starts true and is set back to true on a new game, unlike the other flags here.
    /// </summary>
    public static bool sodier7 = true;
    // game ========================================
    public static bool detectorOn = false;
    /// <summary>
    /// Reset to 1000 on every SetGameStatus call and not saved.
    /// </summary>
    public static float minGoldDist=1000;
    public static int playerRegion = 0;
    // info ========================================
    public static bool info_corpseFound;
    /// <summary>
    /// Each story flag below is saved by SaveGame under a key equal to its field name and read back
    /// by SetGameStatus; the int-valued ones use SetInt and GetInt instead of the bool helpers. A
    /// new flag needs the same key in both methods to survive a reload.
    /// </summary>
    public static bool info_corpseChecked;
    public static bool info_drawingUnderCorpse;
    public static bool info_clothNeed;
    public static bool info_poorNeedFood;
    public static bool info_drawingTree;
    public static bool info_meatNeedPepper;
    public static bool info_dockPepper;
    public static bool info_poorNeedMeat;
    public static bool info_cinnamonNeed;
    public static bool info_cinnamonTree;
    public static bool info_cinnamonDemand;
    public static bool info_bridgeGoods;
    public static bool info_bridgeGoldPicked;
    public static bool info_hamReady1;
    public static bool info_hamReady2;
    public static bool info_hamGet;
    public static bool info_meatAskBoy;
    public static bool info_boyFound;
    public static bool info_meatBoyDone;
    public static bool info_wifeTalked;
    public static int info_loveLetter;
    public static bool info_cafeLiterGuest;
    public static bool info_literCafeTime;
    public static bool info_literInformTellAboutChang;
    public static bool info_bunBought;
    public static bool info_literCheckPaid;
    public static bool info_introChang;
    public static bool info_gateNeedPass;
    public static bool info_gateNeedCause;
    public static int info_shipDish;
    public static bool insideHotel;
    public static int master=0;// 1:meat 0:fish
    public static bool info_poorTellPaperLoc;
    public static bool info_confirmPrisonLoc;
    public static bool info_wineBottleBroken;
    public static bool info_prisonGuardAway;
    public static bool info_shinLongStory;
    public static bool info_gaoFuUseful;
    public static bool info_gaoMapPiece;
    public static bool info_changHomeAdr;
    public static bool info_askLeeAboutChang;
    public static bool info_meetLee1st;
    public static bool info_leeWhere;
    public static bool info_poorInformBox;
    /// <summary>
    /// Not saved. SetGameStatus clears it on every call, so it only lasts within a session.
    /// </summary>
    public static bool info_herbTalking = false;
    public static bool info_herbHearGaoPass;
    public static bool info_gaoPaintingTrick;
    public static bool info_gaoservantKnowsChinaboss;
    public static bool info_gaoHireNews;
    public static bool info_gaoservantSayRules;
    public static bool info_gaoservantLover;
    public static bool info_gaoservantLoverWantMoreFromLee;
    public static bool info_goldPearlGiven;
    public static bool info_shinlongBossHerbalEvent;
    /// <summary>
    /// Not saved and cleared on every SetGameStatus call, like info_herbTalking.
    /// </summary>
    public static bool info_shinLongKicked = false;
    public static bool info_afterShinlongDone;
    public static bool info_afterHearGaoPass;
    public static bool info_leeRoomPasswd;
    public static bool info_changInGao;
    public static bool info_gaofuBribeLiao;
    public static bool info_pawnObjectSold = false;
    public static bool info_pawnTransacted;
    public static bool info_event003;
    public static bool info_event004;
    public static bool info_event005;
    public static bool info_event007;
    public static bool info_event008;
    public static bool info_event009;
    public static bool info_event010;
    public static int info_event011;
    public static bool info_event012;
    public static bool info_event013;
    public static bool info_event014;
    public static bool info_soccerPlayed;
    public static bool info_isAllowOpen;
    /// <summary>
    /// Rebuilt by SetGameStatus on every call and left out of SaveGame, so the book states start
    /// over after each load.
    /// </summary>
    public static Boolean[] info_openBooks = new Boolean[8];
    /// <summary>
    /// SetGameStatus rebuilds this with slots 0, 1, 4 and 5 true, the same pattern as this
    /// initializer.
    /// </summary>
    public static Boolean[] info_keyBooks = new Boolean[8] {true, true, false, false, true, true, false, false};
    public static bool info_bookDoorOpen;
    public static bool info_wordDoorOpen;
    public static bool info_wallDoorOpen;
    public static int info_shihAnswer;
    public static int info_gaochiuAnswer;
    public static bool info_gaochiuFristTime;
    public static bool info_gaoPassFailed;
    // game flags ========================================
    public static bool game_avatar = false;
    public static bool game_avatar_literGenerated = false;
    public static bool game_avatar_lampON;
    public static int game_sokobanLevel;
    public static int game_poemFill = -1;
    /// <summary>
    /// Three ids saved together as one int array under game_poemMatchIDs; a new game makes them all
    /// zero.
    /// </summary>
    public static int[] game_poemMatchIDs= new int[3];
    public static int game_poemMatch1;
    public static int game_poemMatch2;
    public static int game_poemMatch3;
    public static bool game_puzzle;
    public static bool game_puzzle_show;
    public static int game_puzzle_pieceLocked;
    /// <summary>
    /// Created by SetGameStatus with game_puzzlePieceCount entries, all false.
    /// game_puzzle_pieceLocked is reset to 0 at the same time, and neither is saved.
    /// </summary>
    public static bool[] game_puzzle_pieces;
    /// <summary>
    /// The dice, roulette, roulette colour, pawn mode, china jigsaw, treasure and soccer "On"
    /// fields are transient: SetGameStatus clears them on every call and SaveGame leaves them out.
    /// </summary>
    public static bool game_dice = false;
    public static bool game_roulette = false;
    public static int game_rouletteColor = 0;
    /// <summary>
    /// Neither SetGameStatus nor SaveGame touches this, so it keeps 500 until other code changes
    /// it.
    /// </summary>
    public static int game_gambleBet=500;
    public static int game_gambled;
    public static int game_bookMatch=-1;
    public static int game_pawnMode = 0;//0-player,1-pawner
    public static bool game_pawned = false;
    public static int game_chinaIdentify = -1;
    public static bool game_chinaIdentifyDone;
    public static int game_chinaJigsaw;
    public static bool game_chinaJigsawOn = false;
    public static int game_chinaJigsawPieceLocked;
    public static int game_recruit;
    public static bool game_treasureOn = false;
    public static bool game_treasureUseTool;
    public static int game_treasureMatchBangle;
    public static int game_treasureMatchPearl;
    public static int game_treasureMatchCoral;
    public static int game_treasureSelected=-1;//0:money,1:cood1,2:cood2,3:coral1,4:coral2,5:cr1,6:cr2,7:pearl1,8:pearl2
    public static int game_flower;
    public static int game_garden;
    public static int count_flower = 0;
    public static int game_truthEvent;
    public static int game_magic_stone;
    public static int game_coral;
    public static int game_compare;
    /// <summary>
    /// Rebuilt with eight false entries on every SetGameStatus call and not saved.
    /// </summary>
    public static Boolean[] game_spotit_spots;
    public static int game_soccer = 0;//when true,in soccer game
    public static bool game_soccerOn = false;
    // tool flags ========================================
    public static bool tool_watch = false;
    public static bool tool_detector;
    public static bool tool_detectorPlate;
    public static bool tool_bag;
    public static bool tool_piece;
    public static bool tool_clay;
    public static bool tool_letter;
    public static bool tool_ink;
    public static bool tool_hintPaper;
    public static bool tool_lampFlint;
    /// <summary>
    /// tool_shirts, tool_pants, tool_painting and tool_redflower are ints stored with SetInt; the
    /// other tool fields are bools.
    /// </summary>
    public static int tool_shirts;
    public static int tool_pants;
    public static bool tool_liter;
    public static bool tool_pepper;
    public static bool tool_sausage;
    public static bool tool_coral1;
    public static bool tool_cinnamon;
    public static bool tool_seal;
    public static bool tool_pass;
    public static bool tool_wine;
    public static bool tool_luxClothes;
    public static int tool_painting;
    public static bool tool_leeComb;
    public static bool tool_bangle;
    public static bool tool_mapStone;
    public static bool tool_pearl1;
    public static bool tool_bangleComplete;
    public static bool tool_coral4;
    public static bool tool_pearl3;
    public static bool tool_china;
    public static int tool_redflower=0;
    public static bool tool_gaoMap;
    public static bool tool_goldPin;
    public static bool tool_map;
    public static bool tool_coral5;
    public static bool tool_bun;
    public static bool tool_goldPearl;
    public static bool tool_mark;
    public static bool tool_paper2;
    public static bool tool_sundial = false;
    public static bool tool_ship=false;
    public static bool tool_loveLetterSend;
    public static bool tool_loveLetterRejected;
    public static bool tool_hotelFish;
    // tool texts
    public static int[] toolTextIdx;
    // camera control ========================================
    public static UnityEngine.Camera oldCam;
    
    /// <summary>
    /// Sets up session-wide state only: platform, start time, fader, GUI scaling, audio switches
    /// and textures. Game progress is loaded separately by SetGameStatus, which StartNewGame and
    /// ContinueGame call.
    /// </summary>
    public static void Init()
    {
        // The static flag keeps this one-shot even when several scenes call Init.
        if(globalsInited) return;
        isIOS=(UnityEngine.Application.platform==UnityEngine.RuntimePlatform.IPhonePlayer);
        isDebug=UnityEngine.Debug.isDebugBuild;
        // Android gets deviceModel 2; other platforms keep the initializer 3.
        if(UnityEngine.Application.platform==UnityEngine.RuntimePlatform.Android)
        {
            deviceModel=2;
            useGoodWater=true;
        }
        // Reads whether a save exists before any game is loaded.
        gameSaved=PlayerPrefsX.GetBool("gameSaved");
        freezeTheOne=false;
        inToolmenu=false;
        inMainmenu=true;
        // This writes joyTiltSW to PlayerPrefs only if the field was false; with its default of
        // true the call changes nothing.
        SetJoyTiltSW(true);
        // timeSpeedX is still 0 here unless something set it before Init, so this normally takes
        // the current hour; a nonzero value picks a fixed hour, for example 4 gives 23.
        cHour=timeSpeedX==0?System.DateTime.Now.Hour:timeSpeedAry[timeSpeedX];
        cMinute=System.DateTime.Now.Minute;
        cSecond=System.DateTime.Now.Second;
        // The fader starts inactive; the scene and move methods switch it on when they use it.
        fader=UnityEngine.GameObject.Find("myFader");
        if(fader) fader.active=false;
        RealtimeSunlight.initOK=false;        
        DBG("Screen="+UnityEngine.Screen.width+","+UnityEngine.Screen.height);
        // A 2048x1536 screen gives (2,2) and 60-point fonts below. A 1280x720 screen gives (1.25,
        // 0.9375), and (int)28.125 = 28.
        scrFactor=new UnityEngine.Vector2(UnityEngine.Screen.width / 1024f, UnityEngine.Screen.height / 768f);
        // LoadSetup restores only the music, sound, control and tilt switches, not progress.
        LoadSetup();        
        infoBoxTex=(UnityEngine.Texture2D)UnityEngine.Resources.Load("ui2_say",typeof(UnityEngine.Texture2D));
        messageBarTex=(UnityEngine.Texture2D)UnityEngine.Resources.Load("game_tips",typeof(UnityEngine.Texture2D));
        meSayTex=(UnityEngine.Texture2D)UnityEngine.Resources.Load("ui_say2",typeof(UnityEngine.Texture2D));
        heSayTex=(UnityEngine.Texture2D)UnityEngine.Resources.Load("ui_say3",typeof(UnityEngine.Texture2D));
        objSayTex=(UnityEngine.Texture2D)UnityEngine.Resources.Load("ui_say4",typeof(UnityEngine.Texture2D));
        contDialogBtnTex=(UnityEngine.Texture2D)UnityEngine.Resources.Load("ui_cont",typeof(UnityEngine.Texture2D));
        endDialogBtnTex=(UnityEngine.Texture2D)UnityEngine.Resources.Load("ui_end",typeof(UnityEngine.Texture2D));
        optionDialogBtnTex=(UnityEngine.Texture2D)UnityEngine.Resources.Load("ui2_say_btn",typeof(UnityEngine.Texture2D));
        // The as-cast yields null if the resource is missing or is not a GUISkin, and the font
        // lines below would then throw.
        mySkin=UnityEngine.Resources.Load("hud") as UnityEngine.GUISkin;
        joeSkin=UnityEngine.Resources.Load("GameGUISkin") as UnityEngine.GUISkin;        
        mySkin.box.fontSize=(int)(scrFactor.y * 30);
        mySkin.button.fontSize=(int)(scrFactor.y * 30);
        mySkin.label.fontSize=(int)(scrFactor.y * 30);
        joeSkin.box.fontSize=(int)(scrFactor.y * 30);
        joeSkin.button.fontSize=(int)(scrFactor.y * 30);
        joeSkin.label.fontSize=(int)(scrFactor.y * 30);        
        // Loaded only when the array is empty. Slot 0 is filled from slot 4, so cut ids 0 and 1
        // show the fourth picture.
        if(cutScene==null)
        {
            cutScene=new UnityEngine.Texture2D[5];
            for(int i=1;i<5;i++) cutScene[i]=(UnityEngine.Texture2D)UnityEngine.Resources.Load("cutScene"+i,typeof(UnityEngine.Texture2D));
            cutScene[0]=cutScene[4];
        }
        // Set last, so an exception earlier in Init leaves the guard false and a later call tries
        // again.
        globalsInited=true;
    }
    /// <summary>
    /// Loads a scene and places the player at location, keeping the old heading because rotChange
    /// is cleared. Returns -1 with nothing changed for ids outside 1..maxSceneID, otherwise 1.
    /// Per-scene modes such as stealth, noSave, lockWindow and initHeading are cleared before the
    /// load.
    /// </summary>
    public static int SwitchScene(int sceneID, UnityEngine.Vector3 location)
    {
        if(sceneID<1 || sceneID>maxSceneID) return -1;
        // With s_End = 10 the cut becomes 1, which draws slot 0; every other id keeps its own
        // value.
        showCut=sceneID!=Globals.s_End?sceneID:Globals.s_Init;
        myPos=location;
        posChange=true;
        rotChange=false;
        freezeTheOne=false;
        initHeading=false;
        stealth=false;
        noSave=false;
        lockWindow=false;
        DBG("Switch scene:"+sceneID);
        // When the field is null, an object named myFader must exist in the current scene, since
        // the next line uses it directly.
        if(fader==null) fader=UnityEngine.GameObject.Find("myFader");
        fader.active=true;
        currentSceneIdx=sceneID;
        UnityEngine.Application.LoadLevel(sceneID);
        fader.active=false;
        return 1;
    }
    
    /// <summary>
    /// Same as SwitchScene, but it also stores yr into myYRot and sets rotChange, so the new scene
    /// applies both position and heading. ContinueGame uses it to restore a saved placement.
    /// </summary>
    public static int SwitchScene1(int sceneID, UnityEngine.Vector3 location, float yr)
    {
        if(sceneID<1 || sceneID>maxSceneID) return -1;
        showCut=sceneID!=Globals.s_End?sceneID:Globals.s_Init;
        myPos=location;
        myYRot=yr;
        posChange=true;
        rotChange=true;
        freezeTheOne=false;
        initHeading=false;
        stealth=false;
        noSave=false;
        lockWindow=false;
        if(fader==null) fader=UnityEngine.GameObject.Find("myFader");
        fader.active=true;
        currentSceneIdx=sceneID;
        UnityEngine.Application.LoadLevel(sceneID);
        fader.active=false;
        return 1;
    }
    
    /// <summary>
    /// Scene change without a new placement: myPos, posChange and rotChange are left as they are.
    /// It also handles entry to the end scene and the return to the menu.
    /// </summary>
    public static int SwitchScene2(int sceneID)
    {
        DBG("SwitchScene2:"+sceneID);
        if(sceneID<1 || sceneID>maxSceneID) return -1;
        // The first two branches are empty; only the winning s_End case does extra work. Because
        // s_arCam equals s_Init, scene 1 always lands in the first branch.
        if(sceneID==Globals.s_arCam) {}
        else if(sceneID==Globals.s_CityOut || sceneID==Globals.s_CityIn || sceneID==Globals.s_Gao || sceneID==Globals.s_Dungeon) {}
        else if(sceneID==Globals.s_End && win)
        {
            // A win runs a full reset, which clears every in-memory field to new-game values and
            // deletes the paid keys, before the ending movie plays.
            SetGameStatus(true);
            PlayMovie("ending.mp4");
        }
        showCut=sceneID!=Globals.s_End?sceneID:Globals.s_Init;
        DBG("Cut="+showCut);
        currentSceneIdx=sceneID;
        initHeading=false;
        stealth=false;
        noSave=false;
        lockWindow=false;
        // Going to s_Init marks the player as out of the game and in the main menu.
        if(sceneID==Globals.s_Init)
        {
            inGame=false;
            inMainmenu=true;
        }
        if(fader==null) fader=UnityEngine.GameObject.Find("myFader");
        fader.active=true;
        DBG("load level="+sceneID);
        UnityEngine.Application.LoadLevel(sceneID);
        fader.active=false;
        return 1;
    }
    
    /// <summary>
    /// Stores clothID into dress with no range check and always returns 1. The comment on dress
    /// lists the values.
    /// </summary>
    public static int ChangeCloth(int clothID)
    {
        dress=clothID;
        return 1;
    }
    
    /// <summary>
    /// Adds amount to money, so a negative amount spends. There is no lower limit, and the method
    /// always returns 1. The new value is written to PlayerPrefs only by SaveGame or SetGameStatus.
    /// </summary>
    public static int AddMoney(int amount)
    {
        money=money+amount;
        return 1;
    }
    
    /// <summary>
    /// Unity calls this for each GUI event on an instance in the scene. It draws the cut scene
    /// whenever showCut is zero or more.
    /// </summary>
    public virtual void OnGUI()
    {
        if(showCut<0) return;
        ShowCutScene(showCut);
    }

    public static void ShowCutScene(int id)
    {
        // Only integer halves of the id select a texture. For example, ids 2 and 3 both use slot
        // 1, 8 uses slot 4, and 0 and 1 use slot 0. Because the array has five slots, only ids 0
        // through 9 map into it. The SwitchScene methods send the end scene through as s_Init for
        // this reason.
        UnityEngine.Texture2D tex=cutScene[id/2];
        // This logs on every GUI event while a cut is showing, in debug builds.
        DBG("Showcut:"+id);
        // Stretches the texture across the whole screen with alpha blending, repeated on every GUI
        // event while showCut holds.
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0,0,UnityEngine.Screen.width,UnityEngine.Screen.height),tex,UnityEngine.ScaleMode.StretchToFill,true);
    }

    /// <summary>
    /// Plays the named file full screen with hidden controls on a black background through
    /// Handheld.PlayFullScreenMovie.
    /// </summary>
    public static void PlayMovie(System.String movName)
    {
        if(isKBD) return;
        UnityEngine.Handheld.PlayFullScreenMovie(movName,UnityEngine.Color.black, UnityEngine.FullScreenMovieControlMode.Hidden);
    }
    
    /// <summary>
    /// Instant move within the current scene: sets myPos and raises posChange for other code to
    /// apply, keeping the current heading.
    /// </summary>
    public static void SetNewPosition(UnityEngine.Vector3 pos)
    {
        myPos=pos;
        posChange=true;
        freezeTheOne=false;
    }
    
     /// <summary>
     /// Faded move: packs pos and isWhite, in that order, into a UnityScript array and sends it to
     /// fadedSetPosition on the fader object. myPos is not set here. If no fader is found, only a
     /// debug line is logged.
     /// </summary>
     public static void SetNewPositionFade(UnityEngine.Vector3 pos,bool isWhite)
    {
        UnityScript.Lang.Array a=new UnityScript.Lang.Array(new object[]{pos,isWhite});
        if(fader==null) fader=UnityEngine.GameObject.Find("myFader");
        if(fader)
        {
            fader.active=true;
            // SendMessage calls the method of that name on each script of the fader object; the
            // receiver must read the array in the same order.
            fader.SendMessage("fadedSetPosition",a);
        }
        else DBG("Fader not found!");
    }
    
    /// <summary>
    /// Works like SetNewPositionFade, with the audio clip as a third array item, sent to
    /// fadedSetPositionAudio.
    /// </summary>
    public static void SetNewPositionFadeAudio(UnityEngine.Vector3 pos,bool isWhite, UnityEngine.AudioClip ac)
    {
        UnityScript.Lang.Array a= new UnityScript.Lang.Array(new object[]{pos,isWhite,ac});
        if(fader==null) fader=UnityEngine.GameObject.Find("myFader");
        if(fader)
        {
            fader.active=true;
            fader.SendMessage("fadedSetPositionAudio",a);
        }
        else DBG("Fader not found!");
    }
    
    /// <summary>
    /// Faded move with a heading: the array order is pos, yr, isWhite, sent to fadedSetPosition1.
    /// </summary>
    public static void SetNewPosition1Fade(UnityEngine.Vector3 pos,float yr,bool isWhite)
    {
        UnityScript.Lang.Array a=new UnityScript.Lang.Array(new object[]{pos,yr,isWhite});
        if(fader==null) fader=UnityEngine.GameObject.Find("myFader");
        if(fader)
        {
            fader.active=true;
            fader.SendMessage("fadedSetPosition1",a);
        }
        else DBG("Fader not found!");
    }
    
    
    /// <summary>
    /// Instant move with a heading: sets both myPos and myYRot and raises both change flags.
    /// </summary>
    public static void SetNewPosition1(UnityEngine.Vector3 pos,float yr)
    {
        myPos=pos;
        myYRot=yr;
        posChange=true;
        rotChange=true;
        freezeTheOne=false;
    }
    
    /// <summary>
    /// Order matters here: SetGameStatus(true) clears every tool flag, so the watch and sundial are
    /// granted after it; granting them first would lose them. The game then opens in s_CityOut.
    /// </summary>
    public static void StartNewGame()
    {
        DBG("start new game");
        SetGameStatus(true);
        inGame=true;
        tool_watch=true;
        tool_sundial = true;
        SwitchScene2(Globals.s_CityOut);
    }
    
    /// <summary>
    /// Reloads saved progress with SetGameStatus(false), then returns to the saved scene. A saved
    /// index of 1 (s_Init, also s_arCam) returns without loading anything. Other scenes reload
    /// through SwitchScene1 with the saved position and heading.
    /// </summary>
    public static void ContinueGame()
    {
        SetGameStatus(false);
        inGame=true;
        if(currentSceneIdx==s_Init) return;
        else if(currentSceneIdx==s_arCam) SwitchScene2(currentSceneIdx);
        else  SwitchScene1(currentSceneIdx, myPos, myYRot);
    }
    
    /// <summary>
    /// Writes music and sound as they are set, and fixed values for controlSW (false) and joyTiltSW
    /// (true), matching what LoadSetup forces on load.
    /// </summary>
    public static void SaveSetup()
    {
        PlayerPrefsX.SetBool("musicSW",musicSW);
        PlayerPrefsX.SetBool("soundSW",soundSW);
        PlayerPrefsX.SetBool("controlSW",false);
        PlayerPrefsX.SetBool("joyTiltSW",true);//忽略設定先鎖在開啟狀態
    }
    
    /// <summary>
    /// A missing key counts as on: !HasKey short-circuits to true, so a first run has music and
    /// sound enabled. The control and tilt switches are forced rather than read.
    /// </summary>
    public static void LoadSetup()
    {
        musicSW=(!UnityEngine.PlayerPrefs.HasKey("musicSW")||PlayerPrefsX.GetBool("musicSW"));
        soundSW=(!UnityEngine.PlayerPrefs.HasKey("soundSW")||PlayerPrefsX.GetBool("soundSW"));
        controlSW=false;//忽略設定先鎖在關閉狀態
        joyTiltSW=true;
    }

    /// <summary>
    /// Writes the placement and every persisted flag and counter to PlayerPrefs, each under a key
    /// equal to its field name. SetGameStatus(false) reads the same keys, so a new persisted field
    /// needs an entry in both. Transient fields such as info_openBooks, info_herbTalking and the
    /// minigame "On" flags are left out.
    /// </summary>
    public static void SaveGame()
    {
        // Skips saving only when currentSceneIdx is 0 and noSave is true together; either one
        // alone does not stop it.
        if(currentSceneIdx==0 && noSave) return;
        DBG("Save Game");
        UnityEngine.PlayerPrefs.SetInt("currentSceneIdx",currentSceneIdx);
        UnityEngine.PlayerPrefs.SetInt("playerRegion",playerRegion);
        PlayerPrefsX.SetVector3("targetPos",targetPos);
        PlayerPrefsX.SetVector3("myPos",myPos);
        UnityEngine.PlayerPrefs.SetFloat("myYRot",myYRot);
        // Marks and stores that a save exists, which Init reads at the next start.
        gameSaved=true;
        PlayerPrefsX.SetBool("gameSaved",gameSaved);
        UnityEngine.PlayerPrefs.SetInt("timeSpeedX",timeSpeedX);
        PlayerPrefsX.SetBool("begin",begin);
        UnityEngine.PlayerPrefs.SetInt("dress",dress);
        // user money
        UnityEngine.PlayerPrefs.SetInt("money",money);
        UnityEngine.PlayerPrefs.SetInt("bag",bag);
        PlayerPrefsX.SetBool("sodier7",sodier7);
        PlayerPrefsX.SetBool("bill1",bill1);
        UnityEngine.PlayerPrefs.SetInt("hotel",hotel);
        PlayerPrefsX.SetBool("insideHotel",insideHotel);
        // game
        PlayerPrefsX.SetBool("game_puzzle",game_puzzle);
        PlayerPrefsX.SetBool("game_puzzle_show",game_puzzle_show);
        PlayerPrefsX.SetBool("game_avatar",game_avatar);
        PlayerPrefsX.SetBool("detectorOn",detectorOn);
        PlayerPrefsX.SetBool("game_avatar_lampON",game_avatar_lampON);
        UnityEngine.PlayerPrefs.SetInt("game_sokobanLevel",game_sokobanLevel);
        UnityEngine.PlayerPrefs.SetInt("game_poemFill",game_poemFill);
        // Arrays go through PlayerPrefsX as int arrays; toolTextIdx further down is stored the
        // same way.
        PlayerPrefsX.SetIntArray("game_poemMatchIDs",game_poemMatchIDs);
        UnityEngine.PlayerPrefs.SetInt("game_poemMatch1",game_poemMatch1);
        UnityEngine.PlayerPrefs.SetInt("game_poemMatch2",game_poemMatch2);
        UnityEngine.PlayerPrefs.SetInt("game_poemMatch3",game_poemMatch3);
        UnityEngine.PlayerPrefs.SetInt("game_gambled",game_gambled);
        UnityEngine.PlayerPrefs.SetInt("game_bookMatch",game_bookMatch);   
        PlayerPrefsX.SetBool("game_pawned",game_pawned);
        UnityEngine.PlayerPrefs.SetInt("game_chinaIdentify",game_chinaIdentify);
        PlayerPrefsX.SetBool("game_chinaIdentifyDone",game_chinaIdentifyDone);   
        UnityEngine.PlayerPrefs.SetInt("game_chinaJigsaw",game_chinaJigsaw);   
        UnityEngine.PlayerPrefs.SetInt("game_recruit",game_recruit);   
        UnityEngine.PlayerPrefs.SetInt("game_treasureMatchBangle",game_treasureMatchBangle);
        UnityEngine.PlayerPrefs.SetInt("game_treasureMatchPearl",game_treasureMatchPearl);
        UnityEngine.PlayerPrefs.SetInt("game_treasureMatchCoral",game_treasureMatchCoral);
        UnityEngine.PlayerPrefs.SetInt("game_flower",game_flower);
        UnityEngine.PlayerPrefs.SetInt("game_garden",game_garden);
        UnityEngine.PlayerPrefs.SetInt("game_truthEvent",game_truthEvent);
        UnityEngine.PlayerPrefs.SetInt("game_magic_stone",game_magic_stone);
        UnityEngine.PlayerPrefs.SetInt("game_coral",game_coral);
        UnityEngine.PlayerPrefs.SetInt("game_compare",game_compare);
        UnityEngine.PlayerPrefs.SetInt("game_soccer",game_soccer);
        //INFO idx**************
        PlayerPrefsX.SetBool("info_corpseFound",info_corpseFound);
        PlayerPrefsX.SetBool("info_corpseChecked",info_corpseChecked);
        PlayerPrefsX.SetBool("info_drawingUnderCorpse",info_drawingUnderCorpse);
        PlayerPrefsX.SetBool("info_clothNeed",info_clothNeed);
        PlayerPrefsX.SetBool("info_poorNeedFood",info_poorNeedFood);
        PlayerPrefsX.SetBool("info_drawingTree",info_drawingTree);
        PlayerPrefsX.SetBool("info_meatNeedPepper",info_meatNeedPepper);
        PlayerPrefsX.SetBool("info_dockPepper",info_dockPepper);
        PlayerPrefsX.SetBool("info_poorNeedMeat",info_poorNeedMeat);
        PlayerPrefsX.SetBool("info_cinnamonNeed",info_cinnamonNeed);
        PlayerPrefsX.SetBool("info_cinnamonTree",info_cinnamonTree);
        PlayerPrefsX.SetBool("info_cinnamonDemand",info_cinnamonDemand);
        PlayerPrefsX.SetBool("info_bridgeGoods",info_bridgeGoods);
        PlayerPrefsX.SetBool("info_bridgeGoldPicked",info_bridgeGoldPicked);   
        PlayerPrefsX.SetBool("info_hamReady1",info_hamReady1);
        PlayerPrefsX.SetBool("info_hamReady2",info_hamReady2);
        PlayerPrefsX.SetBool("info_hamGet",info_hamGet);
        PlayerPrefsX.SetBool("info_meatAskBoy",info_meatAskBoy);
        PlayerPrefsX.SetBool("info_boyFound",info_boyFound);
        PlayerPrefsX.SetBool("info_meatBoyDone",info_meatBoyDone);
        PlayerPrefsX.SetBool("info_wifeTalked",info_wifeTalked);
        UnityEngine.PlayerPrefs.SetInt("info_loveLetter",info_loveLetter);
        PlayerPrefsX.SetBool("info_cafeLiterGuest",info_cafeLiterGuest);
        PlayerPrefsX.SetBool("info_literCafeTime",info_literCafeTime);
        PlayerPrefsX.SetBool("info_literInformTellAboutChang",info_literInformTellAboutChang);
        PlayerPrefsX.SetBool("info_bunBought",info_bunBought);
        PlayerPrefsX.SetBool("info_literCheckPaid",info_literCheckPaid);
        PlayerPrefsX.SetBool("info_introChang",info_introChang);
        PlayerPrefsX.SetBool("info_gateNeedPass",info_gateNeedPass);
        PlayerPrefsX.SetBool("info_gateNeedCause",info_gateNeedCause);
        UnityEngine.PlayerPrefs.SetInt("info_shipDish",info_shipDish);
        UnityEngine.PlayerPrefs.SetInt("master",master);
        PlayerPrefsX.SetBool("info_poorTellPaperLoc",info_poorTellPaperLoc);
        PlayerPrefsX.SetBool("info_confirmPrisonLoc",info_confirmPrisonLoc);
        PlayerPrefsX.SetBool("info_wineBottleBroken",info_wineBottleBroken);
        PlayerPrefsX.SetBool("info_prisonGuardAway",info_prisonGuardAway);
        PlayerPrefsX.SetBool("info_shinLongStory",info_shinLongStory);
        PlayerPrefsX.SetBool("info_gaoFuUseful",info_gaoFuUseful);
        PlayerPrefsX.SetBool("info_gaoMapPiece",info_gaoMapPiece);
        PlayerPrefsX.SetBool("info_changHomeAdr",info_changHomeAdr);
        PlayerPrefsX.SetBool("info_askLeeAboutChang",info_askLeeAboutChang);
        PlayerPrefsX.SetBool("info_meetLee1st",info_meetLee1st);
        PlayerPrefsX.SetBool("info_leeWhere",info_leeWhere);
        PlayerPrefsX.SetBool("info_poorInformBox",info_poorInformBox);
        PlayerPrefsX.SetBool("info_herbHearGaoPass",info_herbHearGaoPass);
        PlayerPrefsX.SetBool("info_gaoPaintingTrick",info_gaoPaintingTrick);
        PlayerPrefsX.SetBool("info_gaoservantKnowsChinaboss",info_gaoservantKnowsChinaboss);
        PlayerPrefsX.SetBool("info_gaoHireNews",info_gaoHireNews);
        PlayerPrefsX.SetBool("info_gaoservantSayRules",info_gaoservantSayRules);
        PlayerPrefsX.SetBool("info_gaoservantLover",info_gaoservantLover);
        PlayerPrefsX.SetBool("info_gaoservantLoverWantMoreFromLee",info_gaoservantLoverWantMoreFromLee);  
        PlayerPrefsX.SetBool("info_goldPearlGiven",info_goldPearlGiven);
        PlayerPrefsX.SetBool("info_shinlongBossHerbalEvent",info_shinlongBossHerbalEvent);
        PlayerPrefsX.SetBool("info_afterShinlongDone",info_afterShinlongDone);
        PlayerPrefsX.SetBool("info_afterHearGaoPass",info_afterHearGaoPass);
        PlayerPrefsX.SetBool("info_leeRoomPasswd",info_leeRoomPasswd);
        PlayerPrefsX.SetBool("info_changInGao",info_changInGao);
        PlayerPrefsX.SetBool("info_gaofuBribeLiao",info_gaofuBribeLiao);
        PlayerPrefsX.SetBool("info_pawnObjectSold",info_pawnObjectSold);
        PlayerPrefsX.SetBool("info_pawnTransacted",info_pawnTransacted);
        PlayerPrefsX.SetBool("info_event003",info_event003);
        PlayerPrefsX.SetBool("info_event004",info_event004);
        PlayerPrefsX.SetBool("info_event005",info_event005);
        PlayerPrefsX.SetBool("info_event007",info_event007);
        PlayerPrefsX.SetBool("info_event008",info_event008);
        PlayerPrefsX.SetBool("info_event009",info_event009);
        PlayerPrefsX.SetBool("info_event010",info_event010);
        UnityEngine.PlayerPrefs.SetInt("info_event011",info_event011);
        PlayerPrefsX.SetBool("info_event012",info_event012);
        PlayerPrefsX.SetBool("info_event013",info_event013);
        PlayerPrefsX.SetBool("info_event014",info_event014);
        PlayerPrefsX.SetBool("info_soccerPlayed",info_soccerPlayed);
        PlayerPrefsX.SetBool("info_isAllowOpen",info_isAllowOpen);
        // data array not save
        PlayerPrefsX.SetBool("info_bookDoorOpen",info_bookDoorOpen);
        PlayerPrefsX.SetBool("info_wordDoorOpen",info_wordDoorOpen);
        PlayerPrefsX.SetBool("info_wallDoorOpen",info_wallDoorOpen);    
        UnityEngine.PlayerPrefs.SetInt("info_shihAnswer",info_shihAnswer);
        UnityEngine.PlayerPrefs.SetInt("info_gaochiuAnswer",info_gaochiuAnswer);
        PlayerPrefsX.SetBool("info_gaochiuFristTime",info_gaochiuFristTime);
        PlayerPrefsX.SetBool("info_gaoPassFailed",info_gaoPassFailed);
        PlayerPrefsX.SetIntArray("toolTextIdx",toolTextIdx);
        // TOOL idx**************
        PlayerPrefsX.SetBool("tool_watch",tool_watch);
        PlayerPrefsX.SetBool("tool_detector",tool_detector);
        PlayerPrefsX.SetBool("tool_detectorPlate",tool_detectorPlate);
        PlayerPrefsX.SetBool("tool_bag",tool_bag);
        PlayerPrefsX.SetBool("tool_piece",tool_piece);
        PlayerPrefsX.SetBool("tool_clay",tool_clay);
        PlayerPrefsX.SetBool("tool_letter",tool_letter);
        PlayerPrefsX.SetBool("tool_ink",tool_ink);
        PlayerPrefsX.SetBool("tool_hintPaper",tool_hintPaper);
        PlayerPrefsX.SetBool("tool_lampFlint",tool_lampFlint);
        UnityEngine.PlayerPrefs.SetInt("tool_shirts",tool_shirts);
        UnityEngine.PlayerPrefs.SetInt("tool_pants",tool_pants);
        PlayerPrefsX.SetBool("tool_liter",tool_liter);
        PlayerPrefsX.SetBool("tool_pepper",tool_pepper);
        PlayerPrefsX.SetBool("tool_sausage",tool_sausage);
        PlayerPrefsX.SetBool("tool_coral1",tool_coral1);
        PlayerPrefsX.SetBool("tool_cinnamon",tool_cinnamon);
        PlayerPrefsX.SetBool("tool_seal",tool_seal);
        PlayerPrefsX.SetBool("tool_pass",tool_pass);
        PlayerPrefsX.SetBool("tool_wine",tool_wine);
        PlayerPrefsX.SetBool("tool_luxClothes",tool_luxClothes);
        UnityEngine.PlayerPrefs.SetInt("tool_painting",tool_painting);
        PlayerPrefsX.SetBool("tool_leeComb",tool_leeComb);
        PlayerPrefsX.SetBool("tool_bangle",tool_bangle);
        PlayerPrefsX.SetBool("tool_mapStone",tool_mapStone);
        PlayerPrefsX.SetBool("tool_pearl1",tool_pearl1);
        PlayerPrefsX.SetBool("tool_bangleComplete",tool_bangleComplete);
        PlayerPrefsX.SetBool("tool_coral4",tool_coral4);
        PlayerPrefsX.SetBool("tool_pearl3",tool_pearl3);
        PlayerPrefsX.SetBool("tool_china",tool_china);
        UnityEngine.PlayerPrefs.SetInt("tool_redflower",tool_redflower);
        PlayerPrefsX.SetBool("tool_gaoMap",tool_gaoMap);
        PlayerPrefsX.SetBool("tool_goldPin",tool_goldPin);
        PlayerPrefsX.SetBool("tool_map",tool_map);
        PlayerPrefsX.SetBool("tool_coral5",tool_coral5);
        PlayerPrefsX.SetBool("tool_bun",tool_bun);
        PlayerPrefsX.SetBool("tool_goldPearl",tool_goldPearl);
        PlayerPrefsX.SetBool("tool_mark",tool_mark);
        PlayerPrefsX.SetBool("tool_paper2",tool_paper2);
        PlayerPrefsX.SetBool("tool_ship",tool_ship);
        PlayerPrefsX.SetBool("tool_sundial",tool_sundial);
        PlayerPrefsX.SetBool("tool_loveLetterSend",tool_loveLetterSend);
        PlayerPrefsX.SetBool("tool_loveLetterRejected",tool_loveLetterRejected);
        PlayerPrefsX.SetBool("tool_hotelFish",tool_hotelFish);
    }

    /// <summary>
    /// Sets every game field in one place. With reset true, each persisted field gets its new-game
    /// default; otherwise it is read back from the keys SaveGame writes. Transient fields are
    /// cleared either way. iap1 and iap2 are refreshed first because the money formula below uses
    /// them.
    /// </summary>
    public static void SetGameStatus(bool reset)
    {
        DBG("set game");
        if(UnityEngine.PlayerPrefs.HasKey("iap1")) iap1=UnityEngine.PlayerPrefs.GetInt("iap1");
        if(UnityEngine.PlayerPrefs.HasKey("iap2")) iap2=UnityEngine.PlayerPrefs.GetInt("iap2");
        // A reset deletes the listed keys, which other scripts write; the purchase keys iap1 and
        // iap2 are kept.
        if(reset)
        {
            // clear paid info
            if(UnityEngine.PlayerPrefs.HasKey("cloth_paid")) UnityEngine.PlayerPrefs.DeleteKey("cloth_paid");
            if(UnityEngine.PlayerPrefs.HasKey("cloth_done")) UnityEngine.PlayerPrefs.DeleteKey("cloth_done");
            if(UnityEngine.PlayerPrefs.HasKey("cloth_state")) UnityEngine.PlayerPrefs.DeleteKey("cloth_state");
            if(UnityEngine.PlayerPrefs.HasKey("gaofu_state")) UnityEngine.PlayerPrefs.DeleteKey("gaofu_state");
            if(UnityEngine.PlayerPrefs.HasKey("gaofu_activate")) UnityEngine.PlayerPrefs.DeleteKey("gaofu_activate");
            if(UnityEngine.PlayerPrefs.HasKey("gaofu_visible")) UnityEngine.PlayerPrefs.DeleteKey("gaofu_visible");
            if(UnityEngine.PlayerPrefs.HasKey("gaoOut_paid")) UnityEngine.PlayerPrefs.DeleteKey("gaoOut_paid");
            if(UnityEngine.PlayerPrefs.HasKey("cityOutGate_paid")) UnityEngine.PlayerPrefs.DeleteKey("cityOutGate_paid");
            if(UnityEngine.PlayerPrefs.HasKey("gaoservant4_paid")) UnityEngine.PlayerPrefs.DeleteKey("gaoservant4_paid");
        }
        win=false;
        freezeTheOne=false;
        // A new game starts at s_Init with placement (0,0,1), rotation 0 and region 0.
        currentSceneIdx=reset?Globals.s_Init:UnityEngine.PlayerPrefs.GetInt("currentSceneIdx");
        targetPos=reset?new UnityEngine.Vector3(0,0,1):PlayerPrefsX.GetVector3("targetPos");
        myPos=reset?new UnityEngine.Vector3(0,0,1):PlayerPrefsX.GetVector3("myPos");
        myYRot=reset?0:UnityEngine.PlayerPrefs.GetFloat("myYRot");
        playerRegion=reset?0:UnityEngine.PlayerPrefs.GetInt("playerRegion");
        gameSaved=reset?false:PlayerPrefsX.GetBool("gameSaved");
        timeSpeedX=reset?0:UnityEngine.PlayerPrefs.GetInt("timeSpeedX");
        endResult=-1;
        begin=reset?false:PlayerPrefsX.GetBool("begin");
        dress=reset?0:UnityEngine.PlayerPrefs.GetInt("dress");
        insideHotel=reset?false:PlayerPrefsX.GetBool("insideHotel");
        // money
        int aa=!UnityEngine.PlayerPrefs.HasKey("money")?0:UnityEngine.PlayerPrefs.GetInt("money");
        // On a load, money becomes the larger of the in-memory and saved amounts, so a load never
        // lowers it. On a reset it is 50000*iap1 + 150000*iap2 + initMoney, which is 10000 with no
        // purchases.
        money=!reset?(money>aa?money:aa):(50000*iap1+150000*iap2+Globals.initMoney);
        // tapMoney is a pending bonus: its key is zeroed right away and the amount is added once.
        // For example, in-memory 0, saved 12000 and tapMoney 3000 give 15000, which is then
        // written to the money key.
        aa=!UnityEngine.PlayerPrefs.HasKey("tapMoney")?0:UnityEngine.PlayerPrefs.GetInt("tapMoney");
        UnityEngine.PlayerPrefs.SetInt("tapMoney",0);
        money+=aa;
        UnityEngine.PlayerPrefs.SetInt("money",money);// make money compare to the saved core
        DBG("IAP=("+iap1+","+iap2+")="+money);
        bag=reset?0:UnityEngine.PlayerPrefs.GetInt("bag");
        sodier7=reset?true:PlayerPrefsX.GetBool("sodier7");
        bill1=reset?false:PlayerPrefsX.GetBool("bill1");
        hotel=reset?0:UnityEngine.PlayerPrefs.GetInt("hotel");
        // These are cleared on every call, reset or not.
        stealth=false;
        pepperToken=false;
        onDialog=false;
        lockWindow=false;
        info_corpseFound=reset?false:PlayerPrefsX.GetBool("info_corpseFound");
        info_corpseChecked=reset?false:PlayerPrefsX.GetBool("info_corpseChecked");
        info_drawingUnderCorpse=reset?false:PlayerPrefsX.GetBool("info_drawingUnderCorpse");
        info_clothNeed=reset?false:PlayerPrefsX.GetBool("info_clothNeed");
        info_poorNeedFood=reset?false:PlayerPrefsX.GetBool("info_poorNeedFood");
        info_drawingTree=reset?false:PlayerPrefsX.GetBool("info_drawingTree");
        info_meatNeedPepper=reset?false:PlayerPrefsX.GetBool("info_meatNeedPepper");
        info_dockPepper=reset?false:PlayerPrefsX.GetBool("info_dockPepper");
        info_poorNeedMeat=reset?false:PlayerPrefsX.GetBool("info_poorNeedMeat");
        info_cinnamonNeed=reset?false:PlayerPrefsX.GetBool("info_cinnamonNeed");
        info_cinnamonTree=reset?false:PlayerPrefsX.GetBool("info_cinnamonTree");
        info_cinnamonDemand=reset?false:PlayerPrefsX.GetBool("info_cinnamonDemand");
        info_bridgeGoods=reset?false:PlayerPrefsX.GetBool("info_bridgeGoods");
        info_bridgeGoldPicked=reset?false:PlayerPrefsX.GetBool("info_bridgeGoldPicked");
        info_hamReady1=reset?false:PlayerPrefsX.GetBool("info_hamReady1");
        info_hamReady2=reset?false:PlayerPrefsX.GetBool("info_hamReady2");
        info_hamGet=reset?false:PlayerPrefsX.GetBool("info_hamGet");
        info_meatAskBoy=reset?false:PlayerPrefsX.GetBool("info_meatAskBoy");
        info_boyFound=reset?false:PlayerPrefsX.GetBool("info_boyFound");
        info_meatBoyDone=reset?false:PlayerPrefsX.GetBool("info_meatBoyDone");
        info_wifeTalked=reset?false:PlayerPrefsX.GetBool("info_wifeTalked");
        info_loveLetter=reset?0:UnityEngine.PlayerPrefs.GetInt("info_loveLetter");
        info_cafeLiterGuest=reset?false:PlayerPrefsX.GetBool("info_cafeLiterGuest");
        info_literCafeTime=reset?false:PlayerPrefsX.GetBool("info_literCafeTime");
        info_literInformTellAboutChang=reset?false:PlayerPrefsX.GetBool("info_literInformTellAboutChang");
        info_bunBought=reset?false:PlayerPrefsX.GetBool("info_bunBought");
        info_literCheckPaid=reset?false:PlayerPrefsX.GetBool("info_literCheckPaid");
        info_introChang=reset?false:PlayerPrefsX.GetBool("info_introChang");
        info_gateNeedPass=reset?false:PlayerPrefsX.GetBool("info_gateNeedPass");
        info_gateNeedCause=reset?false:PlayerPrefsX.GetBool("info_gateNeedCause");
        info_shipDish=reset?0:UnityEngine.PlayerPrefs.GetInt("info_shipDish");
        info_poorTellPaperLoc=reset?false:PlayerPrefsX.GetBool("info_poorTellPaperLoc");
        info_confirmPrisonLoc=reset?false:PlayerPrefsX.GetBool("info_confirmPrisonLoc");
        info_wineBottleBroken=reset?false:PlayerPrefsX.GetBool("info_wineBottleBroken");
        info_prisonGuardAway=reset?false:PlayerPrefsX.GetBool("info_prisonGuardAway");
        info_shinLongStory=reset?false:PlayerPrefsX.GetBool("info_shinLongStory");
        info_gaoFuUseful=reset?false:PlayerPrefsX.GetBool("info_gaoFuUseful");
        info_gaoMapPiece=reset?false:PlayerPrefsX.GetBool("info_gaoMapPiece");
        info_changHomeAdr=reset?false:PlayerPrefsX.GetBool("info_changHomeAdr");
        info_askLeeAboutChang=reset?false:PlayerPrefsX.GetBool("info_askLeeAboutChang");
        info_meetLee1st=reset?false:PlayerPrefsX.GetBool("info_meetLee1st");
        info_leeWhere=reset?false:PlayerPrefsX.GetBool("info_leeWhere");
        info_poorInformBox=reset?false:PlayerPrefsX.GetBool("info_poorInformBox");
        // Cleared on every call, never restored.
        info_herbTalking=false;
        info_herbHearGaoPass=reset?false:PlayerPrefsX.GetBool("info_herbHearGaoPass");
        info_gaoPaintingTrick=reset?false:PlayerPrefsX.GetBool("info_gaoPaintingTrick");
        info_gaoservantKnowsChinaboss=reset?false:PlayerPrefsX.GetBool("info_gaoservantKnowsChinaboss");
        info_gaoHireNews=reset?false:PlayerPrefsX.GetBool("info_gaoHireNews");
        info_gaoservantSayRules=reset?false:PlayerPrefsX.GetBool("info_gaoservantSayRules");
        info_gaoservantLover=reset?false:PlayerPrefsX.GetBool("info_gaoservantLover");
        info_gaoservantLoverWantMoreFromLee=reset?false:PlayerPrefsX.GetBool("info_gaoservantLoverWantMoreFromLee");
        info_goldPearlGiven=reset?false:PlayerPrefsX.GetBool("info_goldPearlGiven");
        info_shinLongKicked=false;
        info_shinlongBossHerbalEvent=reset?false:PlayerPrefsX.GetBool("info_shinlongBossHerbalEvent");
        info_afterShinlongDone=reset?false:PlayerPrefsX.GetBool("info_afterShinlongDone");
        info_afterHearGaoPass=reset?false:PlayerPrefsX.GetBool("info_afterHearGaoPass");
        info_leeRoomPasswd=reset?false:PlayerPrefsX.GetBool("info_leeRoomPasswd");
        info_changInGao=reset?false:PlayerPrefsX.GetBool("info_changInGao");
        info_gaofuBribeLiao=reset?false:PlayerPrefsX.GetBool("info_gaofuBribeLiao");
        info_pawnObjectSold=reset?false:PlayerPrefsX.GetBool("info_pawnObjectSold");
        info_pawnTransacted=reset?false:PlayerPrefsX.GetBool("info_pawnTransacted");
        info_event003=reset?false:PlayerPrefsX.GetBool("info_event003");
        info_event004=reset?false:PlayerPrefsX.GetBool("info_event004");
        info_event005=reset?false:PlayerPrefsX.GetBool("info_event005");
        info_event007=reset?false:PlayerPrefsX.GetBool("info_event007");
        info_event008=reset?false:PlayerPrefsX.GetBool("info_event008");
        info_event009=reset?false:PlayerPrefsX.GetBool("info_event009");
        info_event010=reset?false:PlayerPrefsX.GetBool("info_event010");
        info_event011=reset?0:UnityEngine.PlayerPrefs.GetInt("info_event011");
        info_event012=reset?false:PlayerPrefsX.GetBool("info_event012");
        info_event013=reset?false:PlayerPrefsX.GetBool("info_event013");
        info_event014=reset?false:PlayerPrefsX.GetBool("info_event014");
        info_soccerPlayed=reset?false:PlayerPrefsX.GetBool("info_soccerPlayed");
        info_isAllowOpen=reset?false:PlayerPrefsX.GetBool("info_isAllowOpen");
        // Both book arrays are rebuilt on every call, and the key pattern 0, 1, 4, 5 is restored
        // by hand.
        info_openBooks=myBool(8);// data array not save
        info_keyBooks=myBool(8);
        info_keyBooks[0]=true;
        info_keyBooks[1]=true;
        info_keyBooks[4]=true;
        info_keyBooks[5]=true;
        info_bookDoorOpen=reset?false:PlayerPrefsX.GetBool("info_bookDoorOpen");
        info_wordDoorOpen=reset?false:PlayerPrefsX.GetBool("info_wordDoorOpen");
        info_wallDoorOpen=reset?false:PlayerPrefsX.GetBool("info_wallDoorOpen");
        info_shihAnswer=reset?0:UnityEngine.PlayerPrefs.GetInt("info_shihAnswer");
        info_gaochiuAnswer=reset?0:UnityEngine.PlayerPrefs.GetInt("info_gaochiuAnswer");
        info_gaochiuFristTime=reset?false:PlayerPrefsX.GetBool("info_gaochiuFristTime");
        info_gaoPassFailed=reset?false:PlayerPrefsX.GetBool("info_gaoPassFailed");
        // Removes reportState only on a new game.
        if(reset) UnityEngine.PlayerPrefs.DeleteKey("reportState");
        // flags
        detectorOn=reset?false:PlayerPrefsX.GetBool("detectorOn");
        minGoldDist=1000;
        game_sokobanLevel=reset?0:UnityEngine.PlayerPrefs.GetInt("game_sokobanLevel");
        game_puzzle=reset?false:PlayerPrefsX.GetBool("game_puzzle");
        game_puzzle_show=reset?false:PlayerPrefsX.GetBool("game_puzzle_show");
        game_puzzle_pieceLocked=0;
        // Pieces are recreated with game_puzzlePieceCount entries; myBool would return null if
        // that count were 0 or less.
        game_puzzle_pieces=myBool(game_puzzlePieceCount);
        game_avatar=reset?false:PlayerPrefsX.GetBool("game_avatar");
        game_avatar_literGenerated=false;
        game_avatar_lampON=reset?false:PlayerPrefsX.GetBool("game_avatar_lampON");
        game_poemFill=reset?-1:UnityEngine.PlayerPrefs.GetInt("game_poemFill");
        // A reset builds three zeros; a load takes whatever array PlayerPrefsX returns for the
        // key.
        game_poemMatchIDs=reset?myInt(3):PlayerPrefsX.GetIntArray("game_poemMatchIDs");
        game_poemMatch1=reset?0:UnityEngine.PlayerPrefs.GetInt("game_poemMatch1");
        game_poemMatch2=reset?0:UnityEngine.PlayerPrefs.GetInt("game_poemMatch2");
        game_poemMatch3=reset?0:UnityEngine.PlayerPrefs.GetInt("game_poemMatch3");
        game_dice=false;
        game_roulette=false;
        game_rouletteColor=0;
        game_gambled=reset?0:UnityEngine.PlayerPrefs.GetInt("game_gambled");
        game_bookMatch=reset?-1:UnityEngine.PlayerPrefs.GetInt("game_bookMatch");    
        game_pawnMode=0;
        game_pawned=reset?false:PlayerPrefsX.GetBool("game_pawned");  
        game_chinaIdentify=reset?-1:UnityEngine.PlayerPrefs.GetInt("game_chinaIdentify");   
        game_chinaIdentifyDone=reset?false:PlayerPrefsX.GetBool("game_chinaIdentifyDone");
        game_chinaJigsaw=reset?0:UnityEngine.PlayerPrefs.GetInt("game_chinaJigsaw");
        game_chinaJigsawOn=false;
        game_chinaJigsawPieceLocked=0;
        game_recruit=reset?0:UnityEngine.PlayerPrefs.GetInt("game_recruit"); 
        game_treasureOn=false;
        game_treasureMatchBangle=reset?0:UnityEngine.PlayerPrefs.GetInt("game_treasureMatchBangle");
        game_treasureMatchPearl=reset?0:UnityEngine.PlayerPrefs.GetInt("game_treasureMatchPearl");
        game_treasureMatchCoral=reset?0:UnityEngine.PlayerPrefs.GetInt("game_treasureMatchCoral");
        game_treasureSelected=-1;
        game_flower=reset?0:UnityEngine.PlayerPrefs.GetInt("game_flower");
        count_flower=0;
        game_garden=reset?0:UnityEngine.PlayerPrefs.GetInt("game_garden");
        game_truthEvent=reset?0:UnityEngine.PlayerPrefs.GetInt("game_truthEvent");
        game_magic_stone=reset?0:UnityEngine.PlayerPrefs.GetInt("game_magic_stone");
        game_coral=reset?0:UnityEngine.PlayerPrefs.GetInt("game_coral");
        game_compare=reset?0:UnityEngine.PlayerPrefs.GetInt("game_compare");
        game_spotit_spots=myBool(8);
        game_soccer=reset?0:UnityEngine.PlayerPrefs.GetInt("game_soccer");
        game_soccerOn=false;
        tool_watch=reset?false:PlayerPrefsX.GetBool("tool_watch");
        tool_detector=reset?false:PlayerPrefsX.GetBool("tool_detector");
        tool_detectorPlate=reset?false:PlayerPrefsX.GetBool("tool_detectorPlate");
        tool_bag=reset?false:PlayerPrefsX.GetBool("tool_bag");
        tool_piece=reset?false:PlayerPrefsX.GetBool("tool_piece");
        tool_clay=reset?false:PlayerPrefsX.GetBool("tool_clay");
        tool_letter=reset?false:PlayerPrefsX.GetBool("tool_letter");
        tool_ink=reset?false:PlayerPrefsX.GetBool("tool_ink");
        tool_hintPaper=reset?false:PlayerPrefsX.GetBool("tool_hintPaper");
        tool_lampFlint=reset?false:PlayerPrefsX.GetBool("tool_lampFlint");
        tool_shirts=reset?0:UnityEngine.PlayerPrefs.GetInt("tool_shirts");
        tool_pants=reset?0:UnityEngine.PlayerPrefs.GetInt("tool_pants");
        tool_liter=reset?false:PlayerPrefsX.GetBool("tool_liter");
        tool_pepper=reset?false:PlayerPrefsX.GetBool("tool_pepper");
        tool_sausage=reset?false:PlayerPrefsX.GetBool("tool_sausage");
        tool_coral1=reset?false:PlayerPrefsX.GetBool("tool_coral1");
        tool_cinnamon=reset?false:PlayerPrefsX.GetBool("tool_cinnamon");
        tool_seal=reset?false:PlayerPrefsX.GetBool("tool_seal");
        tool_pass=reset?false:PlayerPrefsX.GetBool("tool_pass");
        tool_wine=reset?false:PlayerPrefsX.GetBool("tool_wine");
        tool_luxClothes=reset?false:PlayerPrefsX.GetBool("tool_luxClothes");
        tool_painting=reset?0:UnityEngine.PlayerPrefs.GetInt("tool_painting");
        tool_leeComb=reset?false:PlayerPrefsX.GetBool("tool_leeComb");
        tool_bangle=reset?false:PlayerPrefsX.GetBool("tool_bangle");
        tool_mapStone=reset?false:PlayerPrefsX.GetBool("tool_mapStone");
        tool_pearl1=reset?false:PlayerPrefsX.GetBool("tool_pearl1");
        tool_bangleComplete=reset?false:PlayerPrefsX.GetBool("tool_bangleComplete");
        tool_coral4=reset?false:PlayerPrefsX.GetBool("tool_coral4");
        tool_pearl3=reset?false:PlayerPrefsX.GetBool("tool_pearl3");
        tool_china=reset?false:PlayerPrefsX.GetBool("tool_china");
        tool_redflower=reset?0:UnityEngine.PlayerPrefs.GetInt("tool_redflower");
        tool_gaoMap=reset?false:PlayerPrefsX.GetBool("tool_gaoMap");
        tool_goldPin=reset?false:PlayerPrefsX.GetBool("tool_goldPin");
        tool_map=reset?false:PlayerPrefsX.GetBool("tool_map");
        tool_coral5=reset?false:PlayerPrefsX.GetBool("tool_coral5");
        tool_bun=reset?false:PlayerPrefsX.GetBool("tool_bun");
        tool_goldPearl=reset?false:PlayerPrefsX.GetBool("tool_goldPearl");
        tool_mark=reset?false:PlayerPrefsX.GetBool("tool_mark");
        tool_paper2=reset?false:PlayerPrefsX.GetBool("tool_paper2");
        tool_ship=reset?false:PlayerPrefsX.GetBool("tool_ship");
        tool_sundial=reset?false:PlayerPrefsX.GetBool("tool_sundial");
        tool_loveLetterSend=reset?false:PlayerPrefsX.GetBool("tool_loveLetterSend");
        tool_loveLetterRejected=reset?false:PlayerPrefsX.GetBool("tool_loveLetterRejected");
        tool_hotelFish=reset?false:PlayerPrefsX.GetBool("tool_hotelFish");
        // A reset gives toolAmount (44) zeros; a load takes the saved int array.
        toolTextIdx=reset?myInt(toolAmount):PlayerPrefsX.GetIntArray("toolTextIdx");
    }

    /// <summary>
    /// Saves the game before the menu shows, except when the current scene is already s_Init.
    /// </summary>
    public static void MainMenu()
    {
        if(currentSceneIdx!=s_Init) SaveGame();
        inMainmenu=true;
    }

    /// <summary>
    /// Each audio or tilt setter writes PlayerPrefs only when the value actually changes.
    /// </summary>
    public static void SetMusicSW(bool sw)
    {
        if(sw==musicSW) return;
        musicSW=sw;
        PlayerPrefsX.SetBool("musicSW",sw);
    }
    
    public static void SetSoundSW(bool sw)
    {
        if(sw==soundSW) return;
        soundSW=sw;
        PlayerPrefsX.SetBool("soundSW",sw);
    }
    
    public static void SetJoyTiltSW(bool sw)
    {
        if(sw==joyTiltSW) return;
        joyTiltSW=sw;
        PlayerPrefsX.SetBool("joyTiltSW",sw);
    }
    
    /// <summary>
    /// This is a coroutine, so its body runs only when enumerated, for example through
    /// StartCoroutine; a plain call changes nothing. Turning it on saves the flag, starts the
    /// location service and waits in one-second steps while it initialises, for at most 20 steps.
    /// Turning it off stops the service.
    /// </summary>
    public static IEnumerator SetControlSW(bool sw)
    {
        if(sw==controlSW) yield break;
        controlSW=sw;
        PlayerPrefsX.SetBool("controlSW",sw);
        if(sw)
        {
            UnityEngine.Input.location.Start();
            int maxWait=20;
            while(UnityEngine.Input.location.status==UnityEngine.LocationServiceStatus.Initializing && maxWait>0)
            {
            	yield return new UnityEngine.WaitForSeconds(1);
   	            maxWait-=1;
   	        }
   	        // Ends quietly when the wait runs out or the start fails; the flag stays true in both
   	        // cases.
   	        if(maxWait<1) yield break;
            if(UnityEngine.Input.location.status==UnityEngine.LocationServiceStatus.Failed) yield break;
        }
        else UnityEngine.Input.location.Stop();
    }
    
    /// <summary>
    /// Returns a false-filled array of n entries, or null rather than an empty array when n is 0 or
    /// less.
    /// </summary>
    static bool[] myBool(int n)
    {
        if(n<=0) return null;
        bool[] result=new bool[n];
        for(int i=0;i<result.Length;i++) result[i]=false;
        return result;
    }
    
    /// <summary>
    /// Zero-filled int counterpart of myBool, also null for n of 0 or less.
    /// </summary>
    static int[] myInt(int n)
    {
        if(n<=0) return null;
        int[] result=new int[n];
        for(int i=0;i<result.Length;i++) result[i]=0;
        return result;
    }
    
    /// <summary>
    /// Sets the active flag on go, then on each descendant, depth first through the transform
    /// hierarchy.
    /// </summary>
    public static void SetActive(UnityEngine.GameObject go, bool act)
    {
        go.active=act;
        foreach(UnityEngine.Transform child in go.transform)
        {
            SetActive(child.gameObject,act);
        }

    }
    
    /// <summary>
    /// Shows or hides go and its children by toggling every Renderer and Collider found, without
    /// deactivating the objects, so their scripts keep running. GetComponentsInChildren without
    /// includeInactive finds components only on active objects.
    /// </summary>
    public void mySetVisible(bool visible, UnityEngine.GameObject go)
    {
        UnityEngine.Component[] rs=go.gameObject.GetComponentsInChildren(typeof(UnityEngine.Renderer));
        for(int i=0;i<rs.Length;i++) rs[i].renderer.enabled=visible;
        UnityEngine.Component[] cs=go.GetComponentsInChildren(typeof(UnityEngine.Collider));
        for(int j=0;j<cs.Length;j++)
        {
            UnityEngine.Collider c=(UnityEngine.Collider)cs[j];
            c.enabled=visible;
        }
    }
    
    /// <summary>
    /// Swaps which camera carries the MainCamera tag, which Camera.main looks up. Turning on stores
    /// the current main camera in oldCam, untags it and tags ncam; turning off gives the tag back
    /// to oldCam. oldCam must be read before ncam is tagged, or Camera.main could return ncam.
    /// </summary>
    public static void switchCam(UnityEngine.Camera ncam,bool sw)
    {
        // Restoring needs oldCam from an earlier switch on; with oldCam null, nothing happens.
        if(!sw && oldCam)
        {
            ncam.camera.tag=string.Empty;
            oldCam.tag="MainCamera";
        }
        else if(sw && ncam)
        {
            oldCam=UnityEngine.Camera.main;
            oldCam.tag=string.Empty;
            ncam.tag="MainCamera";
        }
    }
    
    /// <summary>
    /// Logs only in debug builds; callers still build the message string either way.
    /// </summary>
    public static void DBG(System.String info)
    {
        if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log(info);
    }
    
    /// <summary>
    /// Draws a button in style s with one fixed message for id 0 and another for any other id, and
    /// returns true on the GUI event in which it is clicked.
    /// </summary>
    public static bool game12Btn(UnityEngine.Rect r,int id, UnityEngine.GUIStyle s)
    { if(id==0) return UnityEngine.GUI.Button(r ,"樓梯上方門板上鎖了，"+"\n"+"看來得要解開這個鎖才能夠開門了。",s);
      else return UnityEngine.GUI.Button(r,"太好了，鎖解開了。",s);
    }

}
