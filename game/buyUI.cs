/*
 * Draws the purchase window with OnGUI while Globals.showBuy is set, and a message board that
 * closes itself. Opening the window saves three player control flags and forces them on through
 * playerControlState; the exit button restores them. The two product buttons send BuyNow with
 * index 0 or 1 to components on this object. The Tapjoy button only switches Globals.adType to 2.
 * show and showS are the entry points that set the message text.
 */
using UnityEngine;

[System.Serializable]
public class buyUI : MonoBehaviour {
	
	public Texture2D buyMenuBG;
	public Texture2D buyIAP1Btn;
	public Texture2D buyIAP2Btn;
	public Texture2D buyTapjoyBtn;
	public Texture2D buyingIAP1Btn;
	public Texture2D buyingIAP2Btn;
	public Texture2D msgBoard;
	private GUISkin mySkin;
	private GUIStyle myBoxStyle;
	private GUIStyle myBtnStyle;
	
	public AudioClip btnClick;
	
	/// <summary>
	/// All of these starting rectangles are overwritten in Start.
	/// </summary>
	private Rect buyWindowRect = new Rect(655,20,618,446);
	private Rect buyIAP1Rect = new Rect(655,20,618,446);
	private Rect buyIAP2Rect = new Rect(655,20,618,446);
	private Rect buyTapjoyRect = new Rect(655,20,618,446);
	private Rect buyExitRect = new Rect(655,20,618,446);
	
	private Rect msgBtnRect = new Rect(0,0,1,1);
	
	private Vector2 scrFactor;
	
	private bool freezeTheOne = false;
	private bool noSave = false;
	private bool stealth = false;
	
	private bool saveLock = false;
	/// <summary>
	/// Index 0 is empty, and show(n) reads msgs[n], so n must be 0 to 4.
	/// </summary>
	private string[] msgs = {"", "購買失敗，請確認您的網路連線正常，稍候再試。", 
		"您已取消購買。", "感謝您的購買。", "回復購買失敗。"};
	private string myMsg = "";
	
	private bool isShow = false;
	
	// Use this for initialization
	public virtual void Start (){
		// The layout is designed for 1024x768 and each coordinate is scaled by scrFactor. On
		// 2048x1536 the factor is (2,2), so the window is 1310x814 at (369,361).
		scrFactor = new Vector2(Screen.width/1024f, Screen.height/768f);
		Globals.DBG("scrFactor=" + scrFactor);
		buyWindowRect = new Rect(Screen.width/2-scrFactor.x*655/2,Screen.height/2-scrFactor.y*407/2, scrFactor.x*655, scrFactor.y*407);
		// These button rects are relative to the window, because GUI.Window content coordinates
		// start at its top-left corner.
		buyIAP1Rect = new Rect(350*scrFactor.x,106*scrFactor.y,242*scrFactor.x,116*scrFactor.y);
		buyIAP2Rect = new Rect(350*scrFactor.x,236*scrFactor.y,242*scrFactor.x,116*scrFactor.y);
		buyTapjoyRect = new Rect(58*scrFactor.x,236*scrFactor.y,242*scrFactor.x,116*scrFactor.y);
		buyExitRect = new Rect(576*scrFactor.x,7*scrFactor.y,66*scrFactor.x,66*scrFactor.y);
		msgBtnRect = new Rect(0,0, msgBoard.width*scrFactor.x, msgBoard.height*scrFactor.y);
		// Centred in window coordinates for drawing inside ShowBuyPanel; OnGUI re-centres it on
		// the screen when the window is closed.
		msgBtnRect.center = new Vector2(buyWindowRect.width/2, buyWindowRect.height/2);
		mySkin = Globals.mySkin;
		myBtnStyle = mySkin.button;
	}
	
	/// <summary>
	/// saveLock pairs the calls. Repeated true calls each frame keep the first saved values rather
	/// than the forced ones, and a false call restores only once.
	/// </summary>
	private void  playerControlState ( bool isSave  ){
		if(isSave && !saveLock){
			freezeTheOne = Globals.freezeTheOne;
			noSave = Globals.noSave;
			stealth = Globals.stealth;
			Globals.freezeTheOne = true;
			Globals.noSave = true;
			Globals.stealth = true;
			saveLock = true;
		}else if(!isSave && saveLock){
			Globals.freezeTheOne = freezeTheOne;
			Globals.noSave = noSave;
			Globals.stealth = stealth;
			saveLock = false;
		}
	}
	
	public virtual void OnGUI (){
		if(Globals.showBuy){
			// Called every frame while the window is open; only the first call saves the flags.
			playerControlState(true);
			mySkin.window.normal.background = buyMenuBG;
			GUI.Window(0, buyWindowRect, ShowBuyPanel, "", mySkin.window);
		}else{
			if(isShow){
				GUI.skin = Globals.joeSkin;
				GUI.skin.button.normal.background = msgBoard;
				GUI.skin.button.wordWrap = true;
				msgBtnRect.center = new Vector2(Screen.width/2, Screen.height/2);
				GUI.Button(msgBtnRect, myMsg);
			}
		}
	}
	
	private void ShowBuyPanel (int windowID){
		myBtnStyle.normal.background = buyIAP1Btn;
		if(!Globals.buyingIAP1Btn){
			// Because of short-circuit evaluation, the button is not drawn at all while a
			// transaction is pending, while a message is showing, or while buying is disabled.
			if(Globals.transactionCompleted && !isShow &&
				Globals.canBuy && GUI.Button(buyIAP1Rect, "", myBtnStyle)){
				if( Globals.soundSW)
					audio.PlayOneShot(btnClick);
				this.gameObject.SendMessage("BuyNow", (object)0);
			}
		}else{
			// While this product is being bought, it is drawn with the "buying" texture and clicks
			// do nothing.
			myBtnStyle.normal.background = buyingIAP1Btn;
			GUI.Button(buyIAP1Rect, "", myBtnStyle);
		}
		
		myBtnStyle.normal.background = buyIAP2Btn;
		if(!Globals.buyingIAP2Btn){
			if(Globals.transactionCompleted && !isShow && 
				Globals.canBuy && GUI.Button(buyIAP2Rect, "", myBtnStyle)){
				if( Globals.soundSW)
					audio.PlayOneShot(btnClick);
				this.gameObject.SendMessage("BuyNow", 1);
			}
		}else{
			myBtnStyle.normal.background = buyingIAP2Btn;
			GUI.Button(buyIAP2Rect, "", myBtnStyle);
		}
		
		myBtnStyle.normal.background = buyTapjoyBtn;
		if(!Globals.buyingTapjoyBtn){
			if(Globals.transactionCompleted && !isShow && GUI.Button(buyTapjoyRect, "", myBtnStyle)){
				if( Globals.soundSW)
					audio.PlayOneShot(btnClick);
				// Choosing Tapjoy only sets the ad type; adBridge reacts to it by showing the
				// type-2 ad.
				Globals.adType = 2;
			}
		}else{
			GUI.Button(buyTapjoyRect, "", myBtnStyle);
		}
		
		myBtnStyle.normal.background = null;
		// GUI.Button runs before the isShow check, so the exit button is drawn even while a
		// message is up, but a click during the message is ignored.
		if(Globals.transactionCompleted && GUI.Button(buyExitRect, "", myBtnStyle) && !isShow){
			if( Globals.soundSW)
				audio.PlayOneShot(btnClick);
			
			// Leaving resets the ad type to 0, closes the window, restores the control flags and
			// sets menuState to 0.
			Globals.adType = 0;
			Globals.showBuy = false;
			playerControlState(false);
			
			Globals.menuState = 0;
		}
		if(isShow){
			GUI.skin = Globals.joeSkin;
			GUI.skin.button.normal.background = msgBoard;
			GUI.skin.button.wordWrap = true;
			msgBtnRect.center = new Vector2(buyWindowRect.width/2, buyWindowRect.height/2);
			GUI.Button(msgBtnRect, myMsg);
		}
	}
	
	public virtual void show ( int mesg  ){
		myMsg = msgs[mesg];
		isShow = true;
		// Every call schedules its own closeMsg, so a second message within 1.5 s is closed by the
		// first call's timer.
		this.Invoke("closeMsg",1.5f);
	}
	
	public virtual void showS ( string mesg  ){
		myMsg = mesg;
		isShow = true;
		this.Invoke("closeMsg",1.5f);
	}
	
	private void closeMsg (){
		isShow = false;
	}
}
