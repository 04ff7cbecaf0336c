/*
 * Runs a flower-placing puzzle on a 4 by 5 grid of slots, with a 3 by 4 grid of numbers sitting on
 * the inner corners where four slots meet. Game_Init picks seven hidden answer slots, stores for
 * each corner how many of its four slots hold an answer, and marks each corner correct or not
 * against the player's flowers. Update turns mouse or single-touch input into coordinates in a
 * 1024 by 768 layout and passes presses and releases to onClickDown and onClickUp, which switch on
 * STATE and use the hit rectangles recorded by the last OnGUI pass. Each board tap toggles one
 * slot and rechecks the corners around it; once every corner matches, the game waits two seconds
 * and reports the win upwards with PegDialog.
 */
using UnityEngine;

public class FlowerMain : MonoBehaviour
{
	//畫面參數
	public GUIStyle guiStyle;
	public GameObject flower;
	
	//和關卡無關的畫面
	public Texture2D bgView;
	public Texture2D helpView,helpClickView;
	public Texture2D exitView,exitClickView;
	public Texture2D showHelpBgView,showHelpTextView,closeHelpView,closeHelpClickView;
	
	private  Rectangle helpRect,exitRect,closeRect;
	private bool isHelpClick = false,isExitClick = false,isCloseClick = false;

	//主狀態
	private int STATE = GAME_EXIT;
	private const int GAME_INIT = 0;
	private const int GAME_MENU = 1;
	private const int GAME_TOOL = 2;
	private const int GAME_HELP = 3;
	private const int GAME_EXIT = 4;
	private const int GAME_PLAY = 5;
	private const int GAME_OVER = 6;
	
	//以下是和方案處理有關的變數
	public Texture2D playView;
	public Texture2D flowerView;
	public Texture2D errorView;
	public Texture2D answerView;
	private Rectangle playRect;
	/// <summary>
	/// One entry per slot of the 4 by 5 grid, indexed col + row*5.
	/// </summary>
	private FlowerPut[] flowerPut;
	/// <summary>
	/// One entry per corner number, indexed col + row*4; corner (row, col) sits between slot rows
	/// row and row+1 and slot columns col and col+1.
	/// </summary>
	private FlowerDisPlayCount[] flowerDisplayCount;
	
	/// <summary>
	/// Inset in pixels between each edge of playView and the slot area.
	/// </summary>
	private int PUT_FLOWER_OFFSET_W = 14;
	private int PUT_FLOWER_OFFSET_H = 14;
	private const int PUT_RECT_ROW = 4;
	private const int PUT_RECT_COL = 5;
	private const int PUT_RECT_COUNT = 20;
	
	private const int PLAY_RECT_ROW = 3;
	private const int PLAY_RECT_COL = 4;
	private const int PLAY_RECT_COUNT = 12;
	
	private const int PUT_FLOWER_COUNT = 7;
	
	public int playW,playH;

	//for 適應不同解析度,修正比例和位移
	private float windowScaleX = 1f;
	private float windowScaleY = 1f;
	Vector2 scale = new Vector2(1.0f, 1.0f);
	/// <summary>
	/// All drawing and hit tests use this 1024 by 768 layout, which OnGUI scales to the real
	/// screen.
	/// </summary>
	private float baseScreenHeight = 768f;
	private float baseScreenWidth = 1024f;
	/// <summary>
	/// OnGUI resets both offsets to zero, so the conversion in Update reduces to dividing by the
	/// scale.
	/// </summary>
	private Rect frameAdjust = new Rect(0, 0, 0, 0);
	private int screenHeight,screenWidth;
	/// <summary>
	/// Set on press and cleared on release, so a second press before release is ignored and
	/// onClickDown runs once per press.
	/// </summary>
	private bool isDown = false;

	public AudioClip succSnd;
	
	private void playSnd(bool succ){
		if ((Globals.soundSW) && succSnd && audio) audio.PlayOneShot(succSnd);
	}

	/// <summary>
	/// Game_Init leaves STATE at GAME_INIT; only after GAME_PLAY is set does the board draw and
	/// accept taps.
	/// </summary>
	public void StartPEG(int i) {
			Game_Init();
			STATE = GAME_PLAY;
	}
	
	//新加的2個函數
	public void onClickDown(int touch_x,int touch_y)
	{
		// Help, exit and close only show their pressed image here; onClickUp acts on them only if
		// the release also lands inside, while a board press toggles its slot at once.
		switch(STATE)
		{
		case GAME_HELP:
		if(closeRect.contains(touch_x,touch_y))
			isCloseClick = true;
		break;
		case GAME_PLAY:
		if(helpRect.contains(touch_x,touch_y))
		{
			isHelpClick = true;
		}else if(exitRect.contains(touch_x,touch_y))
		{
			isExitClick = true;
		}else if(playRect.contains(touch_x,touch_y))
		{
			
			int x      = touch_x;
            int y      = touch_y;
            int rect_x = playRect.getX();
            int rect_y = playRect.getY();

            // playRect spans exactly five cells wide and four tall, so dividing the offset by one
            // cell's size gives the slot; with 100-pixel cells, a tap 250 pixels right of rect_x
            // gives col 2.
            int col = (x - rect_x) / (playRect.getWidth() / PUT_RECT_COL);
            int row = (y - rect_y) / (playRect.getHeight() / PUT_RECT_ROW);

			playSnd(true);
            UserPutFlower(row, col);
			
			
		}
		break;
		}
		
		
	}
	
	public void onClickUp(int touch_x,int touch_y)
	{
		
		switch(STATE)
		{
		case GAME_HELP:
		if(closeRect.contains(touch_x,touch_y))
		{
			STATE = GAME_PLAY;
		}
		// Cleared on any release so the button returns to its normal image even when released
		// elsewhere.
		isCloseClick = false;
		break;
		case GAME_PLAY:
		if(helpRect.contains(touch_x,touch_y))
		{
			// In GAME_HELP only closeRect reacts, so the board cannot change behind the help
			// panel.
			STATE = GAME_HELP;
		}else if(exitRect.contains(touch_x,touch_y))
		{
			STATE = GAME_EXIT;
			// PegDialog is sent with 2 on exit and with 1 from WinGame on a win.
			gameObject.SendMessageUpwards("PegDialog",2);
		}else if(playRect.contains(touch_x,touch_y))
		{
		} 
		isHelpClick=false;
		isExitClick=false;
		
		break;
		}
	}
	
	void Update()
	{
		// Only a single-finger touch is handled; with no touch or several, the mouse path runs.
		if (Input.touchCount == 1) {
			Touch finger = Input.GetTouch(0);
			// Touch and mouse positions count y from the bottom while GUI rects count from the
			// top, so y is flipped against Screen.height before scaling into layout coordinates.
			Vector2 fPosition = new Vector2((finger.position.x / windowScaleX) -frameAdjust.x,(Screen.height - finger.position.y) / windowScaleY - frameAdjust.y);
			
			if (finger.phase == TouchPhase.Began) {
				if(isDown)
					return;
				
				isDown = true;
				onClickDown((int)fPosition.x,(int)fPosition.y);
			}

			else if (finger.phase == TouchPhase.Moved || finger.phase == TouchPhase.Stationary) {
				
			} else if (finger.phase == TouchPhase.Ended || finger.phase == TouchPhase.Canceled) {
				isDown = false;
				onClickUp((int)fPosition.x,(int)fPosition.y);
			}
		} else {
			Vector2 mPosition = new Vector2((Input.mousePosition.x / windowScaleX) - frameAdjust.x,
                                            (Screen.height - Input.mousePosition.y) / windowScaleY - frameAdjust.y);

			if (Input.GetMouseButtonDown(0)) {
				if(isDown)
					return;
				
				isDown = true;
				onClickDown((int)mPosition.x,(int)mPosition.y);
			}
			else if (Input.GetMouseButtonUp(0)) {
				isDown = false;
				onClickUp((int)mPosition.x,(int)mPosition.y);
				
				
			}
			else if (Input.GetMouseButton(0)) {
				
			}
		}
	}
		
	void OnGUI()
	{
		if(STATE == GAME_EXIT)
			return;
		
		frameAdjust.x = 0;
		frameAdjust.y = 0;
		
		// On a 2048 by 1536 screen both scales are 2, screenWidth and screenHeight come back to
		// 1024 and 768, and ScaleAroundPivot doubles everything drawn afterwards from the top-left
		// corner.
		windowScaleX = (Screen.width / baseScreenWidth);
		windowScaleY = (Screen.height / baseScreenHeight);
		screenHeight = (int)(Screen.height/windowScaleY);
		screenWidth	 = (int)(Screen.width /windowScaleX);
		scale = new Vector2(windowScaleX, windowScaleY);
		GUIUtility.ScaleAroundPivot(scale, Vector2.zero);

		
		// Draw order sets stacking, with the help panel on top; drawBg and drawPlay also record
		// the hit rectangles that the next input uses.
		drawBg();
		drawPlay();
		drawHelp();
	}
	
	public void drawBg()
	{
		//background
		GUI.DrawTexture(new Rect((screenWidth-bgView.width)/2,(screenHeight - bgView.height)/2,bgView.width,bgView.height), bgView);
		
		//drawHelpButton
		if(isHelpClick)
			GUI.DrawTexture(new Rect(0,screenHeight - helpClickView.height, helpClickView.width,helpView.height), helpClickView);
		else
			GUI.DrawTexture(new Rect(0,screenHeight - helpView.height, helpView.width,helpView.height), helpView);
	
		//drawExitButton
		if( isExitClick)
			GUI.DrawTexture(new Rect(screenWidth - exitClickView.width, screenHeight - exitClickView.height, exitClickView.width,exitClickView.height), exitClickView);
		else
			GUI.DrawTexture(new Rect(screenWidth - exitView.width, screenHeight - exitView.height, exitView.width,exitView.height), exitView);
		
		//紀錄位置
		helpRect = new Rectangle(0,screenHeight - helpView.height ,helpView.width,helpView.height);
		// Both hit rectangles come from the unpressed images, so the hit area stays put while a
		// pressed image shows.
		exitRect = new Rectangle(screenWidth - exitView.width, screenHeight - exitView.height, exitView.width,exitView.height);
		
		//紀錄叉叉的位置
		closeRect = new Rectangle((screenWidth - showHelpBgView.width)/2-closeHelpView.width + showHelpBgView.width, (screenHeight - showHelpBgView.height)/2, closeHelpView.width,closeHelpView.height);

	}
	
	
	
	public void drawHelp()
	{
		//開啟說明
		if(STATE == GAME_HELP)
		{
			GUI.DrawTexture(new Rect((screenWidth - showHelpBgView.width)/2,(screenHeight - showHelpBgView.height)/2,showHelpBgView.width,showHelpBgView.height), showHelpBgView);
			GUI.DrawTexture(new Rect((screenWidth - showHelpTextView.width)/2,(screenHeight - showHelpTextView.height)/2,showHelpTextView.width,showHelpTextView.height), showHelpTextView);
			
			//叉叉字鈕
			if(isCloseClick)
				GUI.DrawTexture(new Rect((screenWidth - showHelpBgView.width)/2-closeHelpClickView.width + showHelpBgView.width, (screenHeight - showHelpBgView.height)/2, closeHelpClickView.width,closeHelpClickView.height), closeHelpClickView);
			else
				GUI.DrawTexture(new Rect((screenWidth - showHelpBgView.width)/2-closeHelpView.width + showHelpBgView.width, (screenHeight - showHelpBgView.height)/2, closeHelpView.width,closeHelpView.height), closeHelpView);
			
		}
		
	}
	
	public void drawPlay()
	{
		//繪製插花區
		GUI.DrawTexture(new Rect((screenWidth-playView.width)/2,(screenHeight - playView.height)/2,playView.width,playView.height), playView);
		
		// A 528-pixel-wide playView gives (528 - 28)/5 = 100 per slot; integer division drops any
		// remainder, so playRect can be slightly smaller than the image.
		int width = (playView.width - PUT_FLOWER_OFFSET_W*2)/PUT_RECT_COL;//移動單位
		int height= (playView.height - PUT_FLOWER_OFFSET_H*2)/PUT_RECT_ROW;
		playW = playView.width;
		playH = playView.height;
		
		int x = PUT_FLOWER_OFFSET_W + (screenWidth-playView.width)/2;
		int y = PUT_FLOWER_OFFSET_H + (screenHeight - playView.height)/2;
		
		//將可用範圍紀錄下來
		playRect = new Rectangle(x,y,width*PUT_RECT_COL,height*PUT_RECT_ROW);
		
		
		//繪製玩家放置的花
		for(int row=0; row<PUT_RECT_ROW; row++)
		{
				for(int col=0; col<PUT_RECT_COL; col++)
				{
					// Centres the flower image inside its slot cell.
					int drawX = x + width * col + (width-flowerView.width)/2;
					int drawY = y + height * row + (height - flowerView.height)/2;
					
					int count = col + row*PUT_RECT_COL;
					
					if(flowerPut[count].isPut())GUI.DrawTexture(new Rect(drawX,drawY,flowerView.width,flowerView.height), flowerView);
				}
		}
		
		//繪製玩家花放置數量是否正確
		for(int row=0; row<PLAY_RECT_ROW; row++)
		{
				for(int col=0; col<PLAY_RECT_COL; col++)
				{
					// Markers are centred on inner grid crossings (col+1, row+1), so none sits on
					// the outer edge of the slot area.
					int drawX = x + width * (col+1) - errorView.width/2;
					int drawY = y + height * (row+1) - errorView.height/2;
					
					int count = col + row*PLAY_RECT_COL;
					
					// The error image appears only for a wrong corner, but the target number below
					// is drawn for every corner.
					if(!flowerDisplayCount[count].isCorrect()) GUI.DrawTexture(new Rect(drawX,drawY,errorView.width,errorView.height), errorView);
					
					//繪製玩家合的花數量/////////
					string displayCount = flowerDisplayCount[count].getCount().ToString();
					Vector2 size = guiStyle.CalcSize(new GUIContent(displayCount));
					// GUI.color tints every later GUI call, so it is set back to white afterwards.
					GUI.color = Color.black;
					GUI.Label(new Rect(drawX + errorView.width/2-size.x/2,drawY + errorView.height/2-size.y/2,errorView.width,errorView.height), displayCount, guiStyle);
					GUI.color = Color.white;
					
				}
		}
	}
	
	//設定隨機值
	private void Game_Init()
	{
			STATE = GAME_INIT;
			
			//初始化
			flowerPut = new FlowerPut[PUT_RECT_COUNT];
			
			for(int i=0; i<PUT_RECT_COUNT; i++)
			{
				flowerPut[i] = new FlowerPut();
				// answer is the hidden solution; put is the player's flower.
				flowerPut[i].setAnswer(false);
				flowerPut[i].setPut(false);
			}
			
			
			RandomPutFlower();
			
			
			flowerDisplayCount = new FlowerDisPlayCount[PLAY_RECT_COUNT];
			//計算各顯示的正確值
			
			for(int row= 0;row < PLAY_RECT_ROW ;row++)
			{
				for(int col= 0;col < PLAY_RECT_COL ;col++)
				{
					int count = col + row * PLAY_RECT_COL;
					flowerDisplayCount[count] = new FlowerDisPlayCount();
					// The target comes from the answer flags; the check then compares it with the
					// player's flowers, all empty here, so corners whose target is 0 start
					// correct.
					int disCount = ComputeDisplayCount(row,col,true);
					flowerDisplayCount[count].setCount(disCount);
					
					checkIsDisplayCorrect(row,col);
				}
			}
			
	}
	
	private void UserPutFlower(int putrow,int putcol)
	{
		
		int count = putcol + putrow*PUT_RECT_COL;
		
		flowerPut[count].setPut(!flowerPut[count].isPut());
		//檢查能影響到行和上面搞子的值
		
		//上面那排
		int topRow = putrow-1;
		
		if(topRow>=0 && topRow < PLAY_RECT_ROW)
		{
				//中間那顆
				if(putcol >= 0 && putcol < PLAY_RECT_COL)
					checkIsDisplayCorrect(topRow,putcol);
				
				//左邊那顆
				int leftCol = putcol-1;
				if(leftCol >= 0 && leftCol < PLAY_RECT_COL)
					checkIsDisplayCorrect(topRow,leftCol);
		}
		
		//中間那排
		if(putrow>=0 && putrow < PLAY_RECT_ROW)
		{
				int leftCol = putcol-1;
				//最左邊那顆
				if(leftCol>=0 && leftCol < PLAY_RECT_COL)
					checkIsDisplayCorrect(putrow,leftCol);
			
				//中間那顆
				if(putcol>=0 && putcol < PLAY_RECT_COL)
					checkIsDisplayCorrect(putrow,putcol);
					
		}
		
		////////////檢查遊戲有否出現結束狀態 /////////
		isGameOver();
		////////////結束檢查////////////////
	}
	
	private void isGameOver()
	{
		//檢查是否全部對了，設定遊戲狀態
		bool isAllCorrect = true;
		// The first wrong corner ends the scan; a win needs all twelve correct.
		for(int i=0;i<flowerDisplayCount.Length;i++)
		{
			if(!flowerDisplayCount[i].isCorrect())
			{
				isAllCorrect = false;
				break;
			}
				
		}
		
		if(isAllCorrect)
		{
			// The 2 second delay leaves the finished board on screen before WinGame hides it by
			// setting GAME_EXIT; GAME_OVER takes no taps meanwhile.
			STATE = GAME_OVER;
			Invoke("WinGame",2.0f);
		}
			
	}
	
	
	//進入完成狀態
	private void WinGame()
	{
			STATE = GAME_EXIT;
			// Activates the flower object together with its children.
			flower.SetActiveRecursively(true);
			gameObject.SendMessageUpwards("PegDialog",1);
	}
	
	
	//檢查is correct
	private void checkIsDisplayCorrect(int row,int col)
	{
		// Counts the player's flowers and compares them with the target stored by Game_Init.
		int anwsercount = ComputeDisplayCount(row,col,false);
		int count = col + row*PLAY_RECT_COL;
		int userdisplaycount = flowerDisplayCount[count].getCount();
		if(anwsercount == userdisplaycount)
			flowerDisplayCount[count].setCorrect(true);
		else
			flowerDisplayCount[count].setCorrect(false);
		
	}
	
	//計算該位置顯示的數字
	private int ComputeDisplayCount(int row,int col,bool isAnwser)
	{
		int result = 0;
		
		int flowerCount01,flowerCount02,flowerCount03,flowerCount04;
		int count = col + row*PLAY_RECT_COL;//目前的位置
		
		// Adding row turns the 4-wide corner index into the 5-wide index of its top-left slot, col
		// + row*5; corner (1, 2) has count 6, giving slots 7, 8, 12 and 13.
		flowerCount01 = count + row;
		flowerCount02 = count + row + 1;
		
		flowerCount03 = count + row + PUT_RECT_COL;
		flowerCount04 = count + row + PUT_RECT_COL + 1;
		
		// True counts the hidden solution, false counts the player's flowers.
		if(isAnwser)
		{
			
			if(flowerPut[flowerCount01].isAnwser())result++;
			
			if(flowerPut[flowerCount02].isAnwser())result++;
				
			if(flowerPut[flowerCount03].isAnwser())result++;
				
			if(flowerPut[flowerCount04].isAnwser())result++;
			
		}
		else
		{
			if(flowerPut[flowerCount01].isPut())result++;
			
			if(flowerPut[flowerCount02].isPut())result++;
				
			if(flowerPut[flowerCount03].isPut())result++;
				
			if(flowerPut[flowerCount04].isPut())result++;	
			
		}
		
		return result;
	}
	
	private void RandomPutFlower()
	{
		
		int[] randoms = GenerateRandom(0,PUT_RECT_COUNT,PUT_FLOWER_COUNT);
		
		for(int i=0; i<PUT_FLOWER_COUNT; i++)
		{
			int randomstate = randoms[i];
			// GenerateRandom yields values from 1 to 20 here, so subtracting one gives slot
			// indices 0 to 19.
			int randomstate_array = randomstate - 1;
			flowerPut[randomstate_array].setAnswer(true);
		}
	}
	
	public void drawActionButton()
	{
		
	}
	
	/*產生n個隨機值*/
	/*start-->end*/
	private int[] GenerateRandom(int start,int end,int count)
    {
        int[] result = new int[count];

        for (int i = 0; i < count; i++)
        {
            int randomValue;

            do
            {
                // Random.Range with ints excludes its upper bound, so end + 1 lets end itself be
                // drawn.
                randomValue = Random.Range(start, end + 1);
            } while (isContain(randomValue, result));

            // result starts filled with zeros and isContain scans the whole array, so with start 0
            // a zero is always rejected and the values are distinct numbers from 1 to end.
            result[i] = randomValue;
        }
		
        return result;
    }

    private bool isContain(int randomValue, int[] randomValues)
    {
        // Scans every entry, including ones not yet filled, which still hold zero.
        for (int i = 0; i < randomValues.Length; i++)
        {
            if (randomValues[i] == randomValue)
                return true;
        }
        return false;
    }
	
}



//玩家放花的狀態
public class FlowerPut
{
	/// <summary>
	/// answer marks a slot of the hidden solution; put marks a slot where the player has placed a
	/// flower.
	/// </summary>
	private bool answer;
	private bool put;
	
	public FlowerPut()
	{
		answer = false;
		put = false;
	}
	
	public void setAnswer(bool _answer)
	{
		answer = _answer;
	}
	
	public void setPut(bool _put)
	{
		put = _put;
	}
	
	public bool isAnwser()
	{
		return answer;
	}
	
	public bool isPut()
	{
		return put;
	}
	
}
