/*
 * Word-ordering puzzle drawn with immediate-mode GUI while Globals.game_poemFill is 0. Twelve word
 * buttons start at shuffled spots, and clicking one moves it into the next of ten answer slots;
 * only the last placed word can be clicked back. Once all ten slots are filled, an answer button
 * checks the order, sets game_poemFill to 1 on a match or 2 otherwise, and resets. The exit button
 * also sets 2 and resets.
 */
using UnityEngine;

[System.Serializable]
public class game_shipPass : MonoBehaviour {

public Texture2D panel;
public Texture2D[] words;

public Texture2D exitBtn;
public Texture2D answerBtn;

/// <summary>
/// Starting spots of the twelve word buttons in design coordinates, scaled once in Start and then
/// shuffled.
/// </summary>
Vector2[] wordOldPos=new Vector2[] {	
	new Vector2(235,417),
	new Vector2(325,417),
	new Vector2(415,417),
	new Vector2(505,417),
	new Vector2(595,417),
	new Vector2(685,417),
	new Vector2(235,507),
	new Vector2(325,507),
	new Vector2(415,507),
	new Vector2(505,507),
	new Vector2(595,507),
	new Vector2(685,507)
};

/// <summary>
/// Screen positions of answer slots 0 to 9.
/// </summary>
Vector2[] wordSelectedPos=new Vector2[] {	
	new Vector2(42,288),
	new Vector2(132,288),
	new Vector2(222,288),
	new Vector2(312,288),
	new Vector2(402,288),
	new Vector2(527,288),
	new Vector2(617,288),
	new Vector2(707,288),
	new Vector2(797,288),
	new Vector2(887,288)
};


/// <summary>
/// For each word, the slot it occupies, or -1 while it is at its starting spot.
/// </summary>
int[] wordSelectedIdx=new int[] {-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1};
/// <summary>
/// For each slot, the word placed there, or -1; this is the inverse of wordSelectedIdx.
/// </summary>
int[] results=new int[] {-1,-1,-1,-1,-1,-1,-1,-1,-1,-1};

/// <summary>
/// Number of filled slots, which is also the next slot to fill.
/// </summary>
int selectedIdx=0;

/// <summary>
/// Accepted word for each slot; target2 differs only by swapping words 3 and 8, and each slot is
/// tested against both arrays independently.
/// </summary>
int[] target1=new int[] {0,1,2,3,4,5,6,7,8,9};
int[] target2=new int[] {0,1,2,8,4,5,6,7,3,9};

Vector2 scrFactor=new Vector2(1,1);

public AudioClip succSnd;
public AudioClip failSnd;
virtual
	public void playSnd(bool succ){
		// Plays nothing unless sound is on, both clips are set and an audio source exists.
		if (Globals.soundSW && succSnd && failSnd && audio){
			if (succ)
				audio.PlayOneShot(succSnd);
			else
				audio.PlayOneShot(failSnd);
		}
	}

	virtual
	public void Start()
	{		
	int i=0;
	int j=0;
	Vector2 v=Vector2.zero;
	scrFactor=Globals.scrFactor;
	for(int x=0;x<wordOldPos.Length;x++)
	{
		v=wordOldPos[x];
		wordOldPos[x]=new Vector2(v.x*scrFactor.x,v.y*scrFactor.y);
	}
	for(int x=0;x<wordSelectedPos.Length;x++)
	{
		v=wordSelectedPos[x];
		wordSelectedPos[x]=new Vector2(v.x*scrFactor.x,v.y*scrFactor.y);
	}
	// Five swaps, each of two distinct starting spots, so the layout of the words varies between
	// runs.
	for (int x=0;x < 5;x++)
	{
		i=Random.Range(0,11);
		j=Random.Range(0,11);
		while (i == j)
			j=Random.Range(0,11);
		// Example: i=2 and j=7 swap the spots of words 2 and 7.
		v=wordOldPos[i];
		wordOldPos[i]=wordOldPos[j];
		wordOldPos[j]=v;
	}
}

	virtual
	public void reset()
	{
	selectedIdx=0;
	// Returns every word to its starting spot; the shuffled positions are kept.
	for (int i=0; i<wordSelectedIdx.Length; ++i)
		wordSelectedIdx[i]=-1;
	for (int i=0; i<results.Length; ++i)
		results[i]=-1;
}
	
	virtual
	public void OnGUI()
	{
		if(Globals.game_poemFill!=0)
			return;
			
		GUI.DrawTexture(new Rect(41*scrFactor.x, 113*scrFactor.y, 948*scrFactor.x, 268*scrFactor.y), panel);
		
		// The shared skin background is reassigned before each button so that each button draws
		// its own texture.
		for (int i=0; i<wordSelectedIdx.Length; ++i)
		{
			if (wordSelectedIdx[i]==-1)
			{
				Globals.mySkin.button.normal.background=words[i];
				if (GUI.Button(new Rect(wordOldPos[i].x,wordOldPos[i].y,101*scrFactor.x,94*scrFactor.y),"", Globals.mySkin.button))
					if (selectedIdx<10)
					{
						// Example: with three slots filled, clicking word 5 puts it in slot 3, and
						// selectedIdx becomes 4.
						results[selectedIdx]=i;
						wordSelectedIdx[i]=selectedIdx;
						selectedIdx++;
					}
			}else{
				Globals.mySkin.button.normal.background=words[i];
				// A placed word is removed only if it was the most recently placed, which keeps
				// the filled slots contiguous.
				if (GUI.Button(new Rect(wordSelectedPos[wordSelectedIdx[i]].x,wordSelectedPos[wordSelectedIdx[i]].y,101*scrFactor.x,94*scrFactor.y),"", Globals.mySkin.button))
				if (wordSelectedIdx[i]==selectedIdx-1) 
				{
					wordSelectedIdx[i]=-1;
					selectedIdx--;
					results[selectedIdx]=-1;
				}
			}
		}
		if (selectedIdx==10){
				Globals.mySkin.button.normal.background=answerBtn;
				if (GUI.Button(new Rect(Screen.width-231*scrFactor.x,Screen.height-71*scrFactor.y,231*scrFactor.x,71*scrFactor.y),"", Globals.mySkin.button))
				{
					var matched = true;
					for (int j=0; j < 10; ++j) {
						// Example: word 8 in slot 3 and word 3 in slot 8 pass through target2,
						// while word 10 in any slot fails.
						if (results[j]!=target1[j] && results[j]!=target2[j]){
							matched = false;
							break;
						}
					}
					if (matched) {
						playSnd(true);
						Globals.game_poemFill=1; 
						Globals.DBG("win");
					}else{
						playSnd(false);
						Globals.game_poemFill=2; 
						Globals.DBG("loss");
					}
					reset();
				}
		}
			Globals.mySkin.button.normal.background=exitBtn;
			if (GUI.Button(new Rect(0,Screen.height-71*scrFactor.y,231*scrFactor.x,71*scrFactor.y),"", Globals.mySkin.button))
			{
					// Exiting sets the same value as a wrong answer and clears Globals.noSave.
					Globals.game_poemFill=2;
					Globals.noSave=false;
					reset();
			}
		
	}
}
