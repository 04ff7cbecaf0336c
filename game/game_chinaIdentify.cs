/*
 * Runs a full-screen picking game drawn with immediate-mode GUI, where nine piece images act as
 * buttons and must be clicked in the order of six quests. Start scales each layout table once by
 * Globals.scrFactor. After that, OnGUI does the drawing, input and timing on every call while
 * Globals.game_chinaIdentify is 0. A right click lowers the quest's remaining count, a second
 * penalty countdown fails the game (global 2), and clearing all quests sets the global to 1 and
 * saves.
 */
using UnityEngine;


public class game_chinaIdentify : MonoBehaviour {

	public Texture2D panel;
	public Texture2D[] chinas;
	public Texture2D[] quests;
	public Texture2D circle;

	public int delayTime=60;

	/// <summary>
	/// Quest index each piece belongs to. A negative value is a highlight countdown that climbs to
	/// -1, and -1 hides the piece.
	/// </summary>
	int[] chinaState=new int[]{4,0,3,5,2,4,1,4,0};
	/// <summary>
	/// Pieces still needed per quest, matching chinaState: quest 4 needs three because pieces 0, 5
	/// and 8 hold 4.
	/// </summary>
	int[] questState=new int[]{2,1,1,1,3,1}; 


	//  max screen size - origin
	Vector2 [] chinaPos=new Vector2[]{new Vector2(86,238),new Vector2(275,255),new Vector2(450,208),
								 new Vector2(100,408),new Vector2(295,355),new Vector2(451,367),
								 new Vector2(112,516),new Vector2(268,540),new Vector2(423,516)};

	Vector2 [] chinaSize=new Vector2[]{new Vector2(136,82),new Vector2(102,85),new Vector2(99,124),
								  	   new Vector2(112,57),new Vector2(67,135),new Vector2(93,114),
									   new Vector2(82,110),new Vector2(121,81),new Vector2(137,115)};

	Vector2 [] circlePos=new Vector2[]{new Vector2(117,233),new Vector2(288,233),new Vector2(460,233),
								 	   new Vector2(117,390),new Vector2(288,390),new Vector2(460,390),
								 	   new Vector2(117,536),new Vector2(288,536),new Vector2(460,536)};							   

	Vector2 [] questPos=new Vector2[]{new Vector2(674,241),new Vector2(736,385),new Vector2(736,453),
									  new Vector2(736,501),new Vector2(736,549),new Vector2(736,597)};
									  

	// apply user real screen
	Vector2 scrFactor=new Vector2(1,1);


	string[] questTxt=new string[]{"青花瓷","兵馬俑","大克鼎","白瓷三件","青瓷"};

	int currentQuest=0;

	string[] wrongMsg=new string[]{"瓷器老闆：唉呀，這樣不行，我自己來算了，你快離開吧!!",
								  "瓷器老闆：你行行好，可別亂拿，給我幫倒忙阿!!",
								  "瓷器老闆：快快快，客人訂單來了，趕快『依序』找出客人要的物品。"};

	bool wrongGuessFlag=false;
	/// <summary>
	/// Penalty countdown: Start turns 2 into 2*delayTime, and each counted miss knocks it off a
	/// multiple of delayTime so OnGUI keeps lowering it to the next multiple.
	/// </summary>
	int wrongGuessCount=2;

	// connect sound var
	public AudioClip succSnd;
	public AudioClip failSnd;

	public virtual void playSnd(bool succ) {
		if (Globals.soundSW && succSnd && failSnd && audio) { 
			if (succ) audio.PlayOneShot(succSnd);
			else audio.PlayOneShot(failSnd);
		}
	}


	virtual public void Start(){
		wrongGuessCount=wrongGuessCount*delayTime;

		// adjust the screen resolution
		scrFactor=Globals.scrFactor;

		for (int i=0;i<chinaPos.Length;i++) chinaPos[i]=new Vector2(chinaPos[i].x*scrFactor.x,chinaPos[i].y*scrFactor.y);
		for (int i=0;i<chinaSize.Length;i++) chinaSize[i]=new Vector2(chinaSize[i].x*scrFactor.x,chinaSize[i].y*scrFactor.y);
		for (int i=0;i<circlePos.Length;i++) circlePos[i]=new Vector2(circlePos[i].x*scrFactor.x,circlePos[i].y*scrFactor.y);
		for (int i=0;i<questPos.Length;i++) questPos[i]=new Vector2(questPos[i].x*scrFactor.x,questPos[i].y*scrFactor.y);
	}



	virtual public void OnGUI() {
		if (Globals.game_chinaIdentify!=0) return;
		Globals.DBG("into chinaId game");
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),panel);
		for (int i=0;i<chinas.Length;i++) {
			if (chinaState[i]==-1) { continue; }
			if (chinaState[i]<0) {
				GUI.DrawTexture(new Rect(chinaPos[i].x,chinaPos[i].y,chinaSize[i].x,chinaSize[i].y),chinas[i]); 
				GUI.DrawTexture(new Rect(circlePos[i].x,circlePos[i].y,91*scrFactor.x,93*scrFactor.y),circle);
				// Counts per OnGUI call, which Unity makes several times a frame, so the highlight
				// lasts delayTime calls rather than frames.
				chinaState[i]=chinaState[i]+1;
			} else {
				// The shared skin button takes the piece image as its background, so the
				// empty-labelled button draws the piece.
				Globals.mySkin.button.normal.background=chinas[i];
           		if (GUI.Button(new Rect(chinaPos[i].x,chinaPos[i].y,chinaSize[i].x,chinaSize[i].y), string.Empty, Globals.mySkin.button)) {
					if (chinaState[i]==currentQuest) {
						playSnd(true);
						chinaState[i]=-delayTime; 
						questState[currentQuest]--;
						if (questState[currentQuest]==0) {
							currentQuest++;
							if (currentQuest==questPos.Length) {
								Globals.game_chinaIdentify=1;
								Globals.SaveGame();
								Globals.stealth=false;
								Globals.noSave=false;
								Globals.freezeTheOne=false;
								return;
							}
						}
					}
					else { 				// wrong; that china is not the one
						Globals.DBG("wrong:"+wrongGuessCount);
						playSnd(false);
						wrongGuessFlag=true;
						// Only a miss while no countdown runs is counted; misses during a
						// countdown play the fail sound but do not lower it again.
						if (wrongGuessCount%delayTime==0)
						wrongGuessCount--;
					}

				}
			}

		}
	
		// With delayTime 60, the first miss takes 120 to 119, ticks down and stops at 60. The
		// second takes 60 to 59, reaches 0, fails the game and resets the count to 120.
		if (wrongGuessCount%delayTime!=0) {
			wrongGuessCount--;
			if (wrongGuessCount<=0) {
				wrongGuessCount=2*delayTime;
				Globals.game_chinaIdentify=2;
				Globals.stealth=false;
				Globals.noSave=false;
				Globals.freezeTheOne=false;
				return;
			}
		}
		/// print msg
		if (wrongGuessFlag) GUI.Box(new Rect(24*scrFactor.x,78*scrFactor.y,980*scrFactor.x,30*scrFactor.y),wrongMsg[((wrongGuessCount<delayTime) ? 0:1)],Globals.mySkin.box);
		else GUI.Box(new Rect(24*scrFactor.x,78*scrFactor.y,980*scrFactor.x,30*scrFactor.y),wrongMsg[2],Globals.mySkin.box);

		
		// print quest
		GUI.DrawTexture(new Rect(questPos[0].x,questPos[0].y,255*scrFactor.x,86*scrFactor.y),quests[currentQuest]);
		// The current quest shows as an image in the top slot, and later quests fill the following
		// slots as text, with questTxt[i-1] labelling quest i.
		for (int i=currentQuest+1;i<questPos.Length;i++) GUI.Box(new Rect(questPos[i-currentQuest].x,questPos[i-currentQuest].y,255*scrFactor.x,86*scrFactor.y),questTxt[i-1],Globals.mySkin.box); 															

	}

	
}
