/*
 * Runs a single-result betting table with eight bet areas on a 299-unit-high sheet. It follows the
 * same uiMode cycle as the dice table: betting, spinning with the buttons hidden, then showing the
 * result. The result arrives when weight reports a positive score. ResolveMoney pays the winning
 * areas, and Update applies the net to Globals.money and saves it to PlayerPrefs.
 */
using UnityEngine;

[System.Serializable]
public class game6_roulette : Globals {
	public addforce weight;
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
	
	public int[] betState;
	public int[] betMulply;
	public int[] scoreState;
	
	private int uiMode;
	private int playerScore;
	
	
	private bool sndPlayed;
	private GameObject mainMenu;
	private int netResult;
	
	public AudioClip succSnd, failSnd;
	
	public game6_roulette(){
		betMoney = Globals.game_gambleBet;
		
		// The rects are in sheet units until Start converts them in place to screen pixels.
		btnRect = new Rect[]{
		new Rect(24, 75, 456, 100),
		new Rect(480, 75, 456, 100),
		new Rect(24,175,152,100),
		new Rect(176,175,152,100),
		new Rect(328,175,152,100),
		new Rect(480,175,152,100),
		new Rect(632,175,152,100),
		new Rect(784,175,152,100)
		};
		betState = new int[8];
		// The two wide areas pay even money, and the six single-result areas return four times the
		// stake.
		betMulply = new int[]{1, 1, 3, 3, 3, 3, 3, 3};
		scoreState = new int[8];
		
	}
	
	public virtual void Start () {
		myBoxStyle = mySkin.box;
		myBtnStyle = mySkin.button;
		mainMenu = GameObject.Find("UI");
		
		for(var a=0; a<btnRect.Length; a++){
			btnRect[a].x *= (scrFactor.x * (1024/960.0f));
			// y is flipped to count up from the screen bottom against the 299-unit sheet height.
			btnRect[a].y = Screen.height - (299 - btnRect[a].y) * scrFactor.y;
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
		// Only a positive score counts as a result, and clearing it stops the payout from
		// repeating.
		if(weight.score > 0){
			playerScore = weight.score;
			weight.score = 0;
			uiMode=2;
			
			totalWinMoney = ResolveMoney();
			netResult=totalWinMoney-totalBetMoney;
			Globals.money += netResult;
			PlayerPrefs.SetInt("money", Globals.money);
		}
	}
	
	public override void OnGUI () {
		GUI.DrawTexture(new Rect(0, Screen.height - 299 * scrFactor.y, Screen.width, 299* scrFactor.y), betSheet);
		
		//exit
		myBtnStyle.normal.background = exitBtn;
		// Exit restores the stealth, save and freeze flags, the background music and the camera,
		// then hides the table.
		if(uiMode != 1 && GUI.Button(new Rect(0, Screen.height - 299*scrFactor.y, 180*scrFactor.x/(1024/960.0f), 64*scrFactor.y/1.2f), "", myBtnStyle)){
			Globals.stealth = false;
			Globals.game_roulette = false;
			Globals.noSave = false;
			mainMenu.SendMessage("playBGM", 0);
			Globals.switchCam(camera, false);
			gameObject.active = false;
			Globals.freezeTheOne = false;
		}
		
		
		//reset
		myBtnStyle.normal.background = resetBtn;
		if(uiMode != 1 && GUI.Button(new Rect(Screen.width - 370*scrFactor.x/(1024/960.0f), Screen.height - 299*scrFactor.y, 180*scrFactor.x/(1024/960.0f), 64*scrFactor.y/1.2f), "", myBtnStyle)){
			if(uiMode==0)
				ResetAll();
		}
		
		
		//play
		myBtnStyle.normal.background = startBtn;
		if(uiMode != 1 && GUI.Button(new Rect(Screen.width - 180*scrFactor.x/(1024/960.0f), Screen.height - 299*scrFactor.y, 180*scrFactor.x/(1024/960.0f), 64*scrFactor.y/1.2f), "", myBtnStyle)){
			// Play needs at least one coin staked and counts one more gamble in Globals.
			if(uiMode==0 && totalBetMoney > 0){
				Globals.game_gambled++;
				weight.StartGamble();
				uiMode=1;
			}
		}
		
		//result
		if(uiMode==2){
			var winStr = ((netResult) <= 0)? "輸" + (-(netResult)) + "文":"贏" + netResult + "文";
			// The sound plays once per result: the success clip when the net is above zero,
			// otherwise the fail clip.
			if(!sndPlayed){
				playSnd(netResult>0);
				sndPlayed = true;
			}
			myBtnStyle.normal.background = resultBtn;
			if(GUI.Button(new Rect(Screen.width/2-95*scrFactor.x, Screen.height - 170*scrFactor.y, 190*scrFactor.x, 57*scrFactor.y), winStr, mySkin.button)){
				ResetAll();
				uiMode=0;
				sndPlayed = false;
			}
		}
		
		myBtnStyle.normal.background = null;
		GUI.Label(new Rect(Screen.width/2-140*scrFactor.x, Screen.height - 299*scrFactor.y, 180*scrFactor.x, 64*scrFactor.y), "" + totalBetMoney, mySkin.button);
		myBtnStyle.normal.background = null;
		for(var i=0; i<betState.Length; i++){
			if(uiMode == 0){
				if(GUI.Button(btnRect[i], "", mySkin.button)){
					// Betting stops when money cannot cover the staked coins plus one more stake,
					// or an area already holds 6 coins.
					if(Globals.money - totalBetMoney - betMoney >= 0){
						if(betState[i] < 6){
							betState[i] += 1;
							totalBetMoney += betMoney;
						}
					}
				}
			}
			
			if(uiMode == 2 || totalBetMoney > 0){
				// The spacing shrinks so that many coins overlap inside the area, capped at one
				// coin width.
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
			if(betState[i] > 0){
				// Area 0 wins on scores 2 to 4 and area 1 on 1 or 5 and above, and each of the
				// other areas matches one score. For example, two coins of 10 on area 3 with a
				// score of 3 pay 10*2*(3+1) = 80.
				if( 	(i==0 && playerScore <= 4 && playerScore >= 2)
						|| (i==1 && (playerScore == 1 || playerScore >= 5))
						|| (i==2 && playerScore==4 )
						|| (i==3 && playerScore==3 )
						|| (i==4 && playerScore==2 )
						|| (i==5 && playerScore==5 )
						|| (i==6 && playerScore==6 )
						|| (i==7 && playerScore==1 )
					)
					scoreState[i] = betMoney * betState[i] * (betMulply[i] + 1);
				
				// Areas that did not win add 0, since ResetAll has zeroed their scoreState.
				t += scoreState[i];
			}
		}
		return t;
	}
	
	
}
