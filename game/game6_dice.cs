/*
 * Runs a two-dice betting table drawn with immediate-mode GUI over the bottom of the screen.
 * uiMode goes from 0 (placing coins) to 1 (rolling, with the exit, reset and play buttons hidden)
 * when play is pressed. It goes to 2 (result) when Update sees both dice report a score. The
 * result button resets it to 0. ResolveMoney pays the winning areas, and Update adds the net to
 * Globals.money and saves it.
 */
using UnityEngine;

[System.Serializable]
public class game6_dice : Globals {
	public addforce[] dice;
	public int betMoney;
	private int totalBetMoney;
	private int totalWinMoney;
	
	private Rect[] btnRect;
	private GUIStyle myBoxStyle;
	private GUIStyle myBtnStyle;
	
	public Texture2D betSheet;
	public Texture2D exitBtn;
	public Texture2D resetBtn;
	public Texture2D startBtn;
	public Texture2D resultBtn, coin;
	
	/// <summary>
	/// Holds the coins placed on each bet area, from 0 to 6. The indexes match btnRect, betMulply
	/// and scoreState.
	/// </summary>
	public int[] betState;
	/// <summary>
	/// A winning area returns its stake times (multiplier + 1), so the stake itself is included.
	/// </summary>
	public int[] betMulply;
	public int[] scoreState;
	
	private int uiMode;
	private int playerScore;
	
	
	private bool sndPlayed;
	private GameObject mainMenu;
	private int netResult;
	
	public AudioClip succSnd, failSnd;
	
	public game6_dice(){
		betMoney = Globals.game_gambleBet;
		
		// These rects are in bet-sheet units 960 wide and 383 high, and Start rescales them in
		// place.
		btnRect = new Rect[]{
		new Rect(29, 75, 390, 80),
		new Rect(540, 75, 390, 80),
		new Rect(29, 155, 130, 140),//2
		new Rect(159, 155, 130, 70),//3
		new Rect(159, 225, 130, 70),//4
		new Rect(289, 155, 130, 70),//5
		new Rect(289, 225, 130, 70),//6
		new Rect(419, 75, 121, 220),//7
		new Rect(540, 155, 130, 70),//8
		new Rect(540, 225, 130, 70),//9
		new Rect(670, 155, 130, 70),//10
		new Rect(670, 225, 130, 70),//11
		new Rect(800, 155, 130, 140),//12
		new Rect(29, 295, 451, 70),//13 odd
		new Rect(480, 295, 450, 70)//14 even
		};
		
		betState = new int[15];
		betMulply = new int[]{1, 1, 5, 4, 2, 
						2, 2, 1, 2, 2,
						3, 4, 5, 1, 1};
		scoreState = new int[15];
		
	}
	
	public virtual void Start () {
		myBoxStyle = mySkin.box;
		myBtnStyle = mySkin.button;
		mainMenu = GameObject.Find("UI");
		
		for(var a=0; a<btnRect.Length; a++){
			// Converts x to screen pixels and measures y up from the screen bottom. For example,
			// with scrFactor.y at 1, sheet y 75 lands at Screen.height minus 308.
			btnRect[a].x *= (scrFactor.x * (1024/960.0f));
			btnRect[a].y = Screen.height - (383 - btnRect[a].y) * scrFactor.y;
			btnRect[a].width *= (scrFactor.x * (1024/960.0f));
			btnRect[a].height *= scrFactor.y;
		}
	}
	
	public virtual void OnEnable () {
		if(mainMenu==null)
			mainMenu = GameObject.Find("UI");
		mainMenu.SendMessage("playBGM8", 0);
	}
	
	public virtual void Update () {
		// Clearing both scores at once makes this block run only once per roll.
		if(dice[0].score != 0 && dice[1].score != 0){
			playerScore = dice[0].score + dice[1].score;
			dice[0].score = 0;
			dice[1].score = 0;
			uiMode=2;
			
			totalWinMoney = ResolveMoney();
			// The net subtracts every staked coin, so a win on one area can still end in an
			// overall loss.
			netResult=totalWinMoney-totalBetMoney;
			Globals.money += netResult;
			PlayerPrefs.SetInt("money", Globals.money);
		}
	}
	
	public override void OnGUI () {
		GUI.DrawTexture(new Rect(0, Screen.height - 383 * scrFactor.y, Screen.width, 383* scrFactor.y), betSheet);
		
		//exit
		myBtnStyle.normal.background = exitBtn;
		if(uiMode != 1 && GUI.Button(new Rect(0, Screen.height - 383*scrFactor.y, 180*scrFactor.x/(1024/960.0f), 64*scrFactor.y/1.2f), "", myBtnStyle)){
			Globals.stealth = false;
			Globals.game_dice = false;
			Globals.noSave = false;
			mainMenu.SendMessage("playBGM", 0);
			Globals.switchCam(camera, false);
			gameObject.active = false;
			Globals.freezeTheOne = false;
		}
		
		
		//reset
		myBtnStyle.normal.background = resetBtn;
		if(uiMode != 1 && GUI.Button(new Rect(Screen.width - 370*scrFactor.x/(1024/960.0f), Screen.height - 383*scrFactor.y, 180*scrFactor.x/(1024/960.0f), 64*scrFactor.y/1.2f), "", myBtnStyle)){
			if(uiMode==0)
				ResetAll();
		}
		
		
		//play
		myBtnStyle.normal.background = startBtn;
		if(uiMode != 1 && GUI.Button(new Rect(Screen.width - 180*scrFactor.x/(1024/960.0f), Screen.height - 383*scrFactor.y, 180*scrFactor.x/(1024/960.0f), 64*scrFactor.y/1.2f), "", myBtnStyle)){
			if(uiMode==0 && totalBetMoney > 0){
				Globals.game_gambled++;
				dice[0].StartGamble();
				dice[1].StartGamble();
				uiMode=1;
			}
		}
		
		//result
		if(uiMode==2){
			var winStr = ((netResult) <= 0)? "輸" + (-(netResult)) + "文":"贏" + netResult + "文";
			// OnGUI runs several times a frame, so this flag limits the sound to once per result.
			if(!sndPlayed){
				playSnd(netResult>0);
				sndPlayed = true;
			}
			myBtnStyle.normal.background = resultBtn;
			if(GUI.Button(new Rect(Screen.width/2-95*scrFactor.x, Screen.height - 200*scrFactor.y, 190*scrFactor.x, 57*scrFactor.y), winStr, mySkin.button)){
				ResetAll();
				uiMode=0;
				sndPlayed = false;
			}
		}
		
		myBtnStyle.normal.background = null;
		GUI.Label(new Rect(Screen.width/2-140*scrFactor.x, Screen.height - 383*scrFactor.y, 180*scrFactor.x, 64*scrFactor.y), "" + totalBetMoney, mySkin.button);
		myBtnStyle.normal.background = null;
		for(var i=0; i<betState.Length; i++){
			if(uiMode == 0){
				if(GUI.Button(btnRect[i], "", mySkin.button)){
					// A coin is added only if money covers all the coins already staked plus one
					// more stake.
					if(Globals.money - totalBetMoney - betMoney >= 0){
						if(betState[i] < 6){
							betState[i] += 1;
							totalBetMoney += betMoney;
						}
					}
				}
			}
			
			if(uiMode == 2 || totalBetMoney > 0){
				// Coins overlap to fit 80% of the area width and are never spaced wider than one
				// coin. With zero coins the float division gives infinity, the cap applies and
				// nothing is drawn.
				var coinWid = 0.8f*btnRect[i].width/(betState[i]);
				if(41*scrFactor.x<coinWid)
					coinWid = 41*scrFactor.x;
				for(var j=0; j<betState[i]; j++)
					GUI.DrawTexture(new Rect(btnRect[i].x + j*coinWid, btnRect[i].y, 41*scrFactor.x, 41*scrFactor.y), coin);
			}
			
			if(uiMode == 2 && scoreState[i] != 0)
				GUI.Label(btnRect[i], "" + scoreState[i], mySkin.button);
		}
	}
	
	public virtual void playSnd(bool succ) {
		if(Globals.soundSW && succSnd && failSnd && audio){
			if(succ)
				audio.PlayOneShot(succSnd);
			else
				audio.PlayOneShot(failSnd);
		}	
	}
	
	public virtual void ResetAll () {
		for(var i=0; i<betState.Length; i++){
			betState[i] = 0;
			scoreState[i] = 0;
		}
		totalBetMoney = 0;
		totalWinMoney = 0;
	}
	
	public virtual int ResolveMoney () {
		var t = 0;
		for(var i=0; i<betState.Length; i++){
			// Besides the named areas, any area whose index equals the sum wins. For example,
			// betMoney 10 with three coins on area 2 and a sum of 2 pays 10*3*(5+1) = 180.
			if(betState[i] > 0){
				//0:少, 1:大, 13:奇, 14:偶, 2~12相同點數
				if( 	(i==0 && playerScore < 7 )
						|| (i==1 && playerScore > 7 )
						|| (i==13 && playerScore%2==1 )
						|| (i==14 && playerScore%2==0 )
						|| (playerScore == i)
					)
					scoreState[i] = betMoney * betState[i] * (betMulply[i] + 1);	
				
				// Losing areas add 0, because scoreState is written only on a win and is zeroed by
				// ResetAll.
				t += scoreState[i];
			}
		}
		return t;
	}
}
