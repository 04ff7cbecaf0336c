/*
 * Runs a peg-jumping puzzle on a 7x7 board kept as a flat int array of cell states. Update maps
 * touch or mouse input into a 1024x768 base space and passes it to onClickDown, onClickMove and
 * onClickUp, which act by STATE. A press on a peg selects it and marks its jump targets through
 * UserPutChess and thisChessCanMove. A release on a marked target makes the jump in CheckChessPut,
 * and isGameOver then checks for a win or a dead end. OnGUI rebuilds helpRect, closeRect and
 * playRect every frame, and the click handlers hit-test against them. StartPEG must run before any
 * play; leaveGame sends the result upward and returns to GAME_EXIT, where nothing is drawn.
 */
using System;
using UnityEngine;

public class PegMain : MonoBehaviour
{
	/// <summary>
	/// Of these, the shown code sets GAME_INIT, GAME_PLAY, GAME_HELP and GAME_EXIT. Input handling
	/// reacts only to GAME_PLAY and GAME_HELP.
	/// </summary>
	private const int GAME_INIT = 0;
		private const int GAME_MENU = 1;
			private const int GAME_TOOL = 2;
				private const int GAME_HELP = 3;
					private const int GAME_EXIT = 4;
					private const int GAME_PLAY = 5;
					private const int GAME_OVER = 6;
		
		/// <summary>
		/// Cell values in playArray: a hole, a peg, the pressed peg and a hole the pressed peg may
		/// jump to. Only VACANT counts as a landing cell in thisChessCanMove.
		/// </summary>
		private const int VACANT = 0;  
		private const int PIECE  = 1;  
		private const int INHIBITIVE = 2;  
		private const int SELECT = 3;  
		private const int CANMOVE = 4;  
		
		private const int PLAY_RECT_ROW = 7;  //playRect.xxx 也改图
		private const int PLAY_RECT_COL = 7;
		private const int PLAY_RECT_COUNT = PLAY_RECT_ROW * PLAY_RECT_COL;
		
		public GUIStyle guiStyle;
		/// <summary>
		/// Starting in GAME_EXIT means OnGUI draws nothing and clicks are ignored until StartPEG
		/// runs.
		/// </summary>
		private int STATE = GAME_EXIT;
		
		public Texture2D bgView;
		public Texture2D helpView;
		public Texture2D helpClickView;
		
		public Texture2D showHelpBgView;
		public Texture2D showHelpTextView;
		public Texture2D closeHelpView;
		public Texture2D closeHelpClickView;
		
		/// <summary>
		/// Both rectangles are rebuilt by drawBg on every OnGUI pass and stay null until the first
		/// draw.
		/// </summary>
		private Rectangle helpRect = null;
		private Rectangle closeRect = null;
		
		private bool isHelpClick = false;
		private bool isCloseClick = false;
		
		/// <summary>
		/// Stays at zero here and in Start, but Update still subtracts it from each pointer
		/// position.
		/// </summary>
		private Rect frameAdjust =new Rect (0, 0, 0, 0);
		private float windowScaleX =1f;
		private float windowScaleY =1f; 
		private Vector2 scale =new Vector2 (1f, 1f);
		
		/// <summary>
		/// All GUI coordinates are written for this base size, and OnGUI scales them to the real
		/// screen.
		/// </summary>
		private float baseScreenHeight = 768f;
		private float baseScreenWidth = 1024f;
		
		private int screenHeight = 0;
		private int screenWidth = 0;
		
	

		//----------玩游戏素材-----------
		private bool isDown = false;
		private bool isMove = false;
		public Texture2D playView;
		private Rectangle playRect = null;
		public Texture2D chessView;
		public Texture2D chessSelectView;
		public Texture2D chessCandicateView;
		private PegQuestion pegQuestion;
		/// <summary>
		/// Holds 49 cells in row-major order, with index = col + row * 7.
		/// </summary>
		private int[] playArray;

		/// <summary>
		/// mX/mY hold the latest pointer position and tmpX/tmpY the press origin. moveX/moveY is
		/// the drag offset that drawPlay adds to the selected peg.
		/// </summary>
		private int mX = 0;
		private int mY = 0;
		private int tmpX = 0;
		private int tmpY = 0;
		private int moveX = 0;
		private int moveY = 0;
		/// <summary>
		/// Pixel margins inside playView around the 7x7 grid, used by drawPlay to place cells.
		/// </summary>
		private int PUT_CHESS_OFFSET_W = 68;
		private int PUT_CHESS_OFFSET_H = 54;
		/// <summary>
		/// Holds -1 when nothing is selected, or else the index of the SELECT cell. UserPutChess
		/// turns that cell back into PIECE on the next press.
		/// </summary>
		private int selectIndex = -1;
		
		/// <summary>
		/// Each holds a CANMOVE index or -1. The names don't match directions: Left holds col+2,
		/// Right col-2, Up row+2 and Down row-2 from the selected peg.
		/// </summary>
		private int canMoveUpIndex = -1;
		private int canMoveDownIndex = -1;
		private int canMoveRightIndex = -1;
		private int canMoveLeftIndex = -1;
		public AudioClip succSnd;
		public AudioClip failSnd;
		/// <summary>
		/// Holds 3 after a win and 4 when no jump is left; leaveGame sends it upward.
		/// </summary>
		private int resultCode = 3;

		void playSnd(bool succ){
			// Plays only when the global sound switch is on, both clips are assigned and an
			// AudioSource is attached.
			if (Globals.soundSW && succSnd && failSnd && audio) {
				
				if(succ){
					audio.PlayOneShot(succSnd);
				}
				else{
					audio.PlayOneShot(failSnd);
				}
			}
		}


		//=================================================================
		//设置窗口
		void Start ()  
		{	
			frameAdjust.x = 0;   
			frameAdjust.y = 0;   
			//在这里设置屏幕以固定高度和宽度
			windowScaleX = Screen.width / baseScreenWidth;  
			// Example: a 1280x720 screen gives scales 1.25 and 0.9375, so screenWidth and
			// screenHeight come back to about 1024 and 768. The GUI is stretched unevenly on
			// non-4:3 screens.
			windowScaleY = Screen.height / baseScreenHeight; 
			screenHeight = (int)(Screen.height / windowScaleY);
			screenWidth = (int)(Screen.width / windowScaleX);
		}  

		/// <summary>
		/// During play, any press first clears the old selection and markers. A jump is therefore
		/// made by pressing a peg and releasing over a marked hole in the same press; a later tap
		/// on the hole finds the markers already gone.
		/// </summary>
		public void onClickDown(int touch_x, int touch_y){
			switch(STATE){
			case GAME_HELP:{
				if(closeRect.contains(touch_x, touch_y)){
					isCloseClick = true;
				}
				break;
			}
			case GAME_PLAY:{
					if(helpRect.contains(touch_x, touch_y)){
					isHelpClick = true;
						UserPutChess(0, 0, false);
					}else if(playRect.contains(touch_x, touch_y)){
						mX = touch_x;
						mY = touch_y;
						tmpX = mX;
						tmpY = mY;
						int _xPos = touch_x;
						int _yPos = touch_y;
						int _x = playRect.getX();
						int _y = playRect.getY();
						// The cell size is playRect's width over 7. If playRect were 392 wide, a
						// press 130 px right of its left edge gives 130 / 56 = column 2.
						int col = (_xPos - _x) / (playRect.getWidth() / 7);
						int row = (_yPos - _y) / (playRect.getHeight() / 7);
						UserPutChess(row, col, true);
					}else{
						UserPutChess(0, 0, false);
					}
					break;
			}
			}
		}

		/// <summary>
		/// The offset is measured from the press point and updates only while the pointer is inside
		/// the board, so leaving the board freezes the dragged peg.
		/// </summary>
		public void onClickMove(int touch_x, int touch_y){
			switch(STATE){
			case GAME_HELP:{
					if(closeRect.contains(touch_x, touch_y)){
					isCloseClick = true;	
					}
					break;
				}
			case GAME_PLAY:{
					if(playRect.contains(touch_x, touch_y)){
						mX = touch_x;
						mY = touch_y;
						moveX = mX - tmpX;
						moveY = mY - tmpY;
					}
					break;
				}
			}
		}

		/// <summary>
		/// The help panel closes only if the release lands on the close button. The pressed look is
		/// cleared either way.
		/// </summary>
		public void onClickUp(int touch_x, int touch_y){
			switch(STATE){
			case GAME_HELP:{
				if(closeRect.contains(touch_x, touch_y)){
						STATE = GAME_PLAY;
					}
					isCloseClick = false;
					break;
			}
			case GAME_PLAY:{
					if(helpRect.contains(touch_x, touch_y)){
						STATE = GAME_HELP;
					}else if(playRect.contains(touch_x, touch_y)){
						// Resets the drag origin to the last pointer position so the next press
						// starts from a fresh point.
						tmpX = mX;
						tmpY = mY;
						
						int _xPos = touch_x;
					int _yPos = touch_y;
					int _x = playRect.getX();
					int _y = playRect.getY();
					int col = (_xPos - _x) / (playRect.getWidth() / 7);
					int row = (_yPos - _y) / (playRect.getHeight() / 7);
					
					CheckChessPut(row, col);
					}
					isHelpClick = false;
					break;
			}
			}
		}

		//初始化游戏
		private void Game_Init(){
			// PlayerPrefs.GetInt gives 0 when the key is absent, so the first run loads puzzle 0.
			STATE = GAME_INIT;
			//1，初始化常量
			pegQuestion = new PegQuestion ();
			//4,初始化变量
			selectIndex = -1;
			// Example: with 5 puzzles and a stored value of 5, index wraps to 0 and 1 is stored
			// for the next game.
			int index = PlayerPrefs.GetInt ("PegIndex");
			if (index == pegQuestion.getCount ()) {
				index = 0;
			}
			playArray = pegQuestion.getQuestion (index);
			PlayerPrefs.SetInt ("PegIndex", index + 1);
		}

		//用户放下棋子
		private void UserPutChess(int putrow, int putcol, bool isPalyClick){
			// Undoes the last selection: the selected peg turns back into PIECE and every marked
			// hole back into VACANT. This must happen before the new cell is read, so a press on
			// the already selected peg selects it again.
			if (selectIndex != -1) {
				playArray[selectIndex] = PIECE;
			}
			if (canMoveUpIndex != -1) {
				playArray[canMoveUpIndex] = VACANT;
				canMoveUpIndex = -1;
			}
			if (canMoveDownIndex != -1) {
				playArray[canMoveDownIndex] = VACANT;
				canMoveDownIndex = -1;
			}
			if (canMoveRightIndex != -1) {
				playArray[canMoveRightIndex] = VACANT;
				canMoveRightIndex = -1;
			}
			if (canMoveLeftIndex != -1) {
				playArray[canMoveLeftIndex] = VACANT;
				canMoveLeftIndex = -1;
			}
			if (isPalyClick) {
				// Pressing on a hole or a marked cell leaves nothing selected, because the markers
				// were already cleared above.
				int index = putcol + putrow * 7;
				if (playArray [index] == PIECE) {
					selectIndex = index;
					playArray [index] = SELECT;
					thisChessCanMove (putrow, putcol, false);
				} else {
					selectIndex = -1;
				}
			} else {
				selectIndex = -1;
			}
			
		}
		
		/// <summary>
		/// A jump needs a PIECE next to the piece and a VACANT cell just past it, in the same row
		/// or column. With checkLose true it returns on the first jump found and changes nothing.
		/// The field selectIndex is never changed here.
		/// </summary>
		private bool thisChessCanMove(int row, int col, bool checkLose){
			//左右
			//左 +2
			if (col + 2 < 7) {
				// Example for row 3, col 1: the jumped cell is 23 and the landing cell 24.
				int inhibitIndex = (col + 1) + row * 7;
				int targetIndex = (col + 2) + row * 7;
				if(playArray[inhibitIndex] == PIECE
				   && playArray[targetIndex] == VACANT){
					if(!checkLose){
						canMoveLeftIndex = targetIndex;
						playArray[targetIndex] = CANMOVE;
					}else{
						return true;
					}
				}
			}
			//右的-2
			if (col - 2 >= 0) {
				// The mirror case: it jumps over col-1 and lands on col-2, stored as
				// canMoveRightIndex.
				int inhibitIndex = (col - 1) + row * 7;
				int targetIndex = (col - 2) + row * 7;
				if(playArray[inhibitIndex] == PIECE
				   && playArray[targetIndex] == VACANT){
					if(!checkLose){
						canMoveRightIndex = targetIndex;
						playArray[targetIndex] = CANMOVE;
					}else{
						return true;
					}
				}
			}
			
			//上下
			//上+2
			if (row + 2 < 7) {
				// Vertical jumps step by 7 in the flat array, one full row.
				int inhibitIndex = col + ( row + 1 ) * 7;
				int targetIndex = col + ( row + 2 ) * 7;
				if(playArray[inhibitIndex] == PIECE
				   && playArray[targetIndex] == VACANT){
					if(!checkLose){
						canMoveUpIndex = targetIndex;
						playArray[targetIndex] = CANMOVE;
					}else{
						return true;
					}
				}
			}
			//下-2
			if (row - 2 >= 0) {
				// In marking mode, all four directions may end up marked. In check mode the first
				// match returns, so later directions are skipped.
				int inhibitIndex = col + ( row - 1 ) * 7;
				int targetIndex = col + ( row - 2 ) * 7;
				if(playArray[inhibitIndex] == PIECE
				   && playArray[targetIndex] == VACANT){
					if(!checkLose){
						canMoveDownIndex = targetIndex;
						playArray[targetIndex] = CANMOVE;
					}else{
						return true;
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// The released cell must equal one of the stored markers. The landing cell's offset from
		/// the selected peg then fixes the start and jumped cells.
		/// </summary>
		void CheckChessPut(int row, int col){
			int Index = col + row * 7;
			//比对点击的的数据Index
			if (Index == canMoveLeftIndex) {
				// The markers are cleared before the landing cell is written. The landing index is
				// one of them, so clearing afterwards would erase the peg that just landed.
				if(canMoveUpIndex != -1){
					playArray[canMoveUpIndex] = VACANT;
				}
				if(canMoveDownIndex != -1){
					playArray[canMoveDownIndex] = VACANT;
				}
				if(canMoveRightIndex != -1){
					playArray[canMoveRightIndex] = VACANT;
				}
				if(canMoveLeftIndex != -1){
					playArray[canMoveLeftIndex] = VACANT;
				}
				// The selected peg lies two columns left of the landing cell, since
				// canMoveLeftIndex was set at col+2.
				int fromIndex = (col - 2) + row * 7;
				int jumpedIndex = (col - 1) + row * 7;
				playArray[fromIndex] = VACANT;
				playArray[jumpedIndex] = VACANT;
				playArray[Index] = PIECE;
				selectIndex = -1;
				canMoveLeftIndex = -1;
				canMoveRightIndex = -1;
				canMoveUpIndex = -1;
				canMoveDownIndex = -1;
				isGameOver();
			}else if(Index == canMoveRightIndex){
				if(canMoveUpIndex != -1){
					playArray[canMoveUpIndex] = VACANT;
				}
				if(canMoveDownIndex != -1){
					playArray[canMoveDownIndex] = VACANT;
				}
				if(canMoveRightIndex != -1){
					playArray[canMoveRightIndex] = VACANT;
				}
				if(canMoveLeftIndex != -1){
					playArray[canMoveLeftIndex] = VACANT;
				}
				int fromIndex = (col + 2) + row * 7;
				int jumpedIndex = (col + 1) + row * 7;
				playArray[fromIndex] = VACANT;
				playArray[jumpedIndex] = VACANT;
				playArray[Index] = PIECE;
				
				selectIndex = -1;
				canMoveLeftIndex = -1;
				canMoveRightIndex = -1;
				canMoveUpIndex = -1;
				canMoveDownIndex = -1;
				isGameOver();
			}else if(Index == canMoveUpIndex){
				if(canMoveUpIndex != -1){
					playArray[canMoveUpIndex] = VACANT;
				}
				if(canMoveDownIndex != -1){
					playArray[canMoveDownIndex] = VACANT;
				}
				if(canMoveRightIndex != -1){
					playArray[canMoveRightIndex] = VACANT;
				}
				if(canMoveLeftIndex != -1){
					playArray[canMoveLeftIndex] = VACANT;
				}
				int fromIndex = col + (row - 2) * 7;
				int jumpedIndex = col + (row - 1) * 7;
				playArray[fromIndex] = VACANT;
				playArray[jumpedIndex] = VACANT;
				playArray[Index] = PIECE;
				selectIndex = -1;
				canMoveLeftIndex = -1;
				canMoveRightIndex = -1;
				canMoveUpIndex = -1;
				canMoveDownIndex = -1;
				isGameOver();
			}else if(Index == canMoveDownIndex){
				if(canMoveUpIndex != -1){
					playArray[canMoveUpIndex] = VACANT;
				}
				if(canMoveDownIndex != -1){
					playArray[canMoveDownIndex] = VACANT;
				}
				if(canMoveRightIndex != -1){
					playArray[canMoveRightIndex] = VACANT;
				}
				if(canMoveLeftIndex != -1){
					playArray[canMoveLeftIndex] = VACANT;
				}
				int fromIndex = col + (row + 2) * 7;
				int jumpedIndex = col + (row + 1) * 7;
				playArray[fromIndex] = VACANT;
				playArray[jumpedIndex] = VACANT;
				playArray[Index] = PIECE;
				selectIndex = -1;
				canMoveLeftIndex = -1;
				canMoveRightIndex = -1;
				canMoveUpIndex = -1;
				canMoveDownIndex = -1;
				isGameOver();
			}
		}
		
		/// <summary>
		/// Runs after each jump, when no SELECT or CANMOVE cells remain, so only PIECE cells are
		/// counted. Each peg is asked, in check mode, whether it still has a jump.
		/// </summary>
		private void isGameOver(){
			int left =0;
			bool canLose = true;
			for (int r = 0; r < 7; r++) {
				for (int c = 0; c < 7; c++) {
					int index = c + r * 7;
					if ( playArray [index] == PIECE) {
						left ++;
						if(thisChessCanMove(r, c, true)){
							canLose = false;
						}
					}
				}
			}
			//game win
			if(left == 1){
				// A win is checked first, so a lone peg counts as a win even though it can't move.
				resultCode = 3;
				playSnd(true);
				// Play stays active for the 2-second wait before leaveGame runs.
				Invoke("leaveGame", 2);
			}else if(canLose){
				resultCode = 4;
				playSnd(false);
				Invoke("leaveGame", 2);
			}
		}

		/// <summary>
		/// SendMessageUpwards calls a PegDialog method on this object and its parents with the
		/// result code.
		/// </summary>
		private void leaveGame(){
			gameObject.SendMessageUpwards("PegDialog", resultCode);
			STATE = GAME_EXIT;
		}

		public void StartPEG(int i){
			Game_Init();
			STATE=GAME_PLAY;
		}

		//客户端点击事件
		void Update ()  
		{  
		    // Only the first touch is used. Screen y is flipped because touch and mouse origins
		    // are bottom-left, while GUI is top-left. Dividing by the window scale maps the point
		    // into the 1024x768 base space.
		    if (Input.touchCount > 0)  //安卓版
		    {  
		        Touch touch = Input.GetTouch(0);  
		        Vector2 position = new Vector2(-frameAdjust.x + touch.position.x / windowScaleX,  
		            -frameAdjust.y + (Screen.height - touch.position.y) / windowScaleY);  
		         
				if (touch.phase == TouchPhase.Began) {
					// A second press before a release is ignored, so each press gets exactly one
					// onClickUp.
					if(isDown){
						return;
					}
					isDown = true;
					onClickDown((int)position.x, (int)position.y);
				}else if(touch.phase == TouchPhase.Moved){
					isMove = true;
					onClickMove((int)position.x, (int)position.y);
				}else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
					onClickUp((int)position.x, (int)position.y);
					isDown = false;
					isMove = false;
				}
				  
		    } else  
		    {   //PC测试用  
		        Vector2 position = new Vector2(Input.mousePosition.x / windowScaleX - frameAdjust.x,  
		            (Screen.height - Input.mousePosition.y) / windowScaleY - frameAdjust.y);  

				// Down, up and held are checked in that order, so a drag update never runs on the
				// frame of the press or release.
				if (Input.GetMouseButtonDown(0)) {
					if(isDown){ 
						return;
					}
					isDown = true;
					onClickDown((int)position.x, (int)position.y);
				}else if (Input.GetMouseButtonUp(0)) {
					onClickUp((int)position.x, (int)position.y);
					isDown = false;
					isMove = false;
				}else if (Input.GetMouseButton(0)) {
					isMove = true;
					onClickMove((int)position.x, (int)position.y);
				}
		    }  
		}

		/// <summary>
		/// Drawing order sets layering: the background first, then the board, then the help panel
		/// on top.
		/// </summary>
		void OnGUI() 
		{ 
			if (STATE == GAME_EXIT) {
				return;
			}
		    scale = new Vector2(windowScaleX, windowScaleY);  
		    // Scales every later GUI call from the top-left corner, so draw code can use base
		    // coordinates.
		    GUIUtility.ScaleAroundPivot(scale, Vector2.zero);  
		    //绘制背景
			drawBg();
			//玩游戏状态下才绘制
			drawPlay ();
			//绘制帮助
			drawHelp ();
		}

		//背景
		public void drawBg(){
			// Background and panels are centred on the base screen by halving the leftover space.
			GUI.DrawTexture (new Rect ((screenWidth - bgView.width) / 2, (screenHeight - bgView.height) / 2, bgView.width, bgView.height), bgView);
			
			//help and about绘制
			if(isHelpClick){
				GUI.DrawTexture (new Rect (0, screenHeight - helpClickView.height, helpClickView.width, helpView.height), helpClickView);
			}else{
				GUI.DrawTexture (new Rect (0, screenHeight - helpView.height, helpView.width, helpView.height), helpView);
			}
			// The hit box always uses helpView's size, even while the pressed image is shown.
			helpRect = new Rectangle (0, screenHeight - helpView.height, helpView.width, helpView.height);
			// Places the close button at the top-right corner of the centred help panel. Panel
			// left + panel width - button width gives its x.
			closeRect = new Rectangle ((screenWidth - showHelpBgView.width) / 2 - closeHelpView.width + showHelpBgView.width, (screenHeight - showHelpBgView.height) / 2, closeHelpView.width, closeHelpView.height);
		}
		//绘制帮助
		public void drawHelp(){
			// Drawn last in OnGUI, so it covers the board while GAME_HELP is active.
			if (STATE == GAME_HELP) {
				//绘制背景图
				GUI.DrawTexture (new Rect ((screenWidth - showHelpBgView.width) / 2, (screenHeight - showHelpBgView.height) / 2, showHelpBgView.width, showHelpBgView.height), showHelpBgView);
				GUI.DrawTexture (new Rect ((screenWidth - showHelpTextView.width) / 2, (screenHeight - showHelpTextView.height) / 2, showHelpTextView.width, showHelpTextView.height), showHelpTextView);
				if(isCloseClick){
					GUI.DrawTexture (new Rect ((screenWidth - showHelpBgView.width) / 2 - closeHelpClickView.width + showHelpBgView.width, (screenHeight - showHelpBgView.height) / 2, closeHelpClickView.width, closeHelpClickView.height), closeHelpClickView);	
				}else{
					GUI.DrawTexture (new Rect ((screenWidth - showHelpBgView.width) / 2 - closeHelpView.width + showHelpBgView.width, (screenHeight - showHelpBgView.height) / 2, closeHelpView.width, closeHelpView.height), closeHelpView);	
				}
			}
		}

		//绘制玩游戏界面
		public void drawPlay(){
			if (STATE == GAME_PLAY) {
				GUI.DrawTexture (new Rect ((screenWidth - playView.width) / 2, (screenHeight - playView.height) / 2, playView.width, playView.height), playView);
				// Each cell is the board image, minus both margins, split into 7 parts, plus a
				// small fixed adjustment.
				float tmpChessWidth = (playView.width - PUT_CHESS_OFFSET_W * 2) / 7 + 0.92f;
				float tmpChessHeight = (playView.height - PUT_CHESS_OFFSET_H * 2) / 7 + 1.1f;
				int xPos = PUT_CHESS_OFFSET_W + (screenWidth - playView.width) / 2 - 6;
				int yPos = PUT_CHESS_OFFSET_H + (screenHeight - playView.height) / 2;
				// The hit box truncates the cell size before multiplying by 7, so it can be
				// slightly smaller than the drawn grid.
				playRect = new Rectangle (xPos, yPos, (int)tmpChessWidth * 7, (int)tmpChessHeight * 7);
				
				int putX = -1;
				int putY = -1;
				for (int r = 0; r < 7; r++) {
					for (int c = 0; c < 7; c++) {
						// Cell positions use the untruncated float size, so small offsets don't
						// build up across the 7 columns.
						int x = (int)(xPos + tmpChessWidth * c );
						int y = (int)(yPos + tmpChessHeight * r );
						
						int index = c + r * 7;
						if (playArray [index] == PIECE) {
							//绘制白色棋子
							GUI.DrawTexture (new Rect (x, y, chessView.width, chessView.height), chessView);
						}else if(playArray[index] == SELECT){
							putX = x;
							putY = y;
							//绘制黄色的移动棋子
							if(!isMove){
								// While dragging, the peg is not drawn in its cell; it is drawn
								// once after the loop instead.
								GUI.DrawTexture (new Rect (x, y, chessSelectView.width, chessSelectView.height), chessSelectView);
							}
						}else if(playArray[index] == CANMOVE){
							//绘制较暗的黄色可以移动的地方
							GUI.DrawTexture (new Rect (x, y, chessCandicateView.width, chessCandicateView.height), chessCandicateView);
						}
					}
				}
				// Drawing after the loop keeps the dragged peg on top of the other cells. Its
				// position is its cell plus the drag offset from onClickMove.
				if(selectIndex != -1 && isMove){
					GUI.DrawTexture (new Rect (putX + moveX, putY + moveY, chessSelectView.width, chessSelectView.height), chessSelectView);
				}
			}
		}
}
