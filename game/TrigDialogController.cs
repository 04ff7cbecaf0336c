/*
 * Loads a scenario text asset into dialog frames at Start, then each OnGUI pass draws the current
 * frame's line in a box chosen by who is speaking. Below the text it shows either a continue/end
 * button or a row of option buttons. Clicks go to doButtonAction, which steps through the frame's
 * lines and, after the last one, calls the OnClickButton hook and requests a close. showDialog,
 * LateUpdate and the out-of-range branch of OnGUI share Globals.lockWindow, onDialog and
 * freezeTheOne, so only one dialog opens at a time and the game is held while it is up.
 */
using UnityEngine;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public class TrigDialogController : TrigController {
	/// <summary>
	/// Index of the frame in dialogFrameAry that OnGUI draws; once it reaches the frame count,
	/// OnGUI hides the dialog and releases the globals.
	/// </summary>
	public int state;
	
	private GUISkin customSkin;
	private int dialogWidth=(int)(720*Globals.scrFactor.x); // dialog size
	private int dialogHeight=(int)(235*Globals.scrFactor.y);
	private int buttonWidth=(int)(300*Globals.scrFactor.x);	//button size
	private int buttonHeight=(int)(50*Globals.scrFactor.y);
	
	private string buttonText="確定";
	public TextAsset txtFile;
	
	public Texture2D[] objImage;
	
	
	/// <summary>
	/// This and the rect arrays below are indexed by dialogHost (0, 1, 2) and, like the sizes
	/// above, are computed once, when the instance is constructed, from Screen and
	/// Globals.scrFactor.
	/// </summary>
	private Texture2D[] dialogFrameTex=new Texture2D[] {Globals.meSayTex, Globals.heSayTex, Globals.objSayTex};
	
	
	private Texture2D[] btnTex=new Texture2D[] {Globals.contDialogBtnTex, Globals.endDialogBtnTex};
	
	private Rect[] dialogRect = new Rect[] {
		new Rect (Screen.width-800*Globals.scrFactor.x, Screen.height-160*Globals.scrFactor.y, 800*Globals.scrFactor.x, 160*Globals.scrFactor.y),	//me
		new Rect (0, Screen.height-200*Globals.scrFactor.y, 800*Globals.scrFactor.x, 200*Globals.scrFactor.y),	//he
		new Rect (Screen.width/2-400*Globals.scrFactor.x, Screen.height/2-156*Globals.scrFactor.y, 800*Globals.scrFactor.x, 312*Globals.scrFactor.y)	//obj
	};
	
	/// <summary>
	/// Square button, 93 units scaled, placed inside the lower right corner of the matching
	/// dialogRect entry.
	/// </summary>
	private Rect[] dialogDefaultBtnRect = new Rect[] {
		new Rect (Screen.width-93*Globals.scrFactor.x-25, Screen.height-93*Globals.scrFactor.y-10, 93*Globals.scrFactor.x, 93*Globals.scrFactor.y),	//me
		new Rect (707*Globals.scrFactor.x-15, Screen.height-93*Globals.scrFactor.y-10, 93*Globals.scrFactor.x, 93*Globals.scrFactor.y),	//he
		new Rect (Screen.width/2+400*Globals.scrFactor.x-93*Globals.scrFactor.x-15, Screen.height/2-93*Globals.scrFactor.y-10, 93*Globals.scrFactor.x, 93*Globals.scrFactor.y)	//obj
	};
	
    	protected bool restartDialog=false;
	/// <summary>
	/// -1 after the default button is clicked, otherwise the index of the clicked option.
	/// </summary>
	protected int lastBtn=-1;
	
  	private Vector2 scrollPosition=Vector2.zero;


	private Array dialogFrameAry=new Array();
	/// <summary>
	/// Line index within the current frame; displayTotal is refreshed from that frame's line count
	/// on each OnGUI pass.
	/// </summary>
	private int displayCount=0;
	private int displayTotal=0;
	
    	private int center_x = Screen.width/2;	// game window is centered
    	private int center_y = Screen.height/2;
    	private int box_x;
    	private int button_y;
    	
    	private int dialogHost=0;   // 0 for me, 1 for he, 2 for obj

	
    /// <summary>
    /// Cleared by closeDialog; LateUpdate sees it false, sets it back and does the actual hiding.
    /// </summary>
    protected bool tempShowDialog=true;
    
    
    /// <summary>
    /// Image strips 120 pixels above each dialog box, used by ShowImageScroll.
    /// </summary>
    private Rect[] scrollRect = new Rect[] {
		new Rect (Screen.width-800*Globals.scrFactor.x, Screen.height-160*Globals.scrFactor.y-120, 800*Globals.scrFactor.x, 100*Globals.scrFactor.y),	//me
		new Rect (0, Screen.height-200*Globals.scrFactor.y-120, 800*Globals.scrFactor.x, 100*Globals.scrFactor.y),	//he
		new Rect (Screen.width/2-400*Globals.scrFactor.x, Screen.height/2-156*Globals.scrFactor.y-120, 800*Globals.scrFactor.x, 100*Globals.scrFactor.y)	//obj
	};
    
    
    public TrigDialogController() {
    	box_x = center_x-dialogWidth/2;
    	button_y = Screen.height - buttonHeight;
    }
    
    public override void Start() {
       base.Start();
       
       customSkin=Globals.joeSkin;
       
       if (!customSkin) print ("customSkin == null");
       
       if (txtFile) {
       	string[] lines = txtFile.text.Split("\n"[0]);	// toss a whole stack into the array delimited by newlines
       	
       	Array myArray=new Array();
      	foreach (string rawLine in lines) {
       		string line = rawLine;
       		if (line.Length>0) {
       			// A line holding only a comment passes the length check before it is cut, so it
       			// stays in as an empty line; for "A//x\n\n#B" the chunks become "A\n" and "B".
       			int n=line.IndexOf("//");
       			if (n != -1) {
       				line=line.Substring(0,n);
       				
       			}
       			myArray.Add(line);
       		}
       	}
       	string text = myArray.Join("\n");
       	// Text that starts with '#' yields an empty first chunk, which still becomes frame 0.
       	string[] tmpScenario=text.Split("#"[0]);
       	
       	foreach (string TmpScenarioEntry in tmpScenario) {
       		DialogFrame aFrame = new DialogFrame(TmpScenarioEntry);
       		

		dialogFrameAry.Add(aFrame);
       		
       	}
       	
       } else {
       print ("Error: DialogController: no scenario added on "+gameObject.name);
       }
    }
	
    public override void OnGUI () {
    	if (isShowDialog) {
    		OnShowDialog();
	    	
		GUI.skin = customSkin;

		if (state < dialogFrameAry.length) {
			DialogFrame aFrame=(DialogFrame)dialogFrameAry[state];
	
			// Text after the last '>' is the spoken part; pieces between the first and last '>'
			// are image indices.
			string line = (string)aFrame.displayLines[displayCount];
	
			string[] pieces=line.Split(">"[0]);
			// Split on the full-width colon: the last part is the text, and the last line of the
			// part before it names the speaker. For "x>3>Bob：hi" the speaker is Bob, so dialogHost
			// is 1 and image 3 is shown.
			string[] speakerParts=pieces[pieces.Length-1].Split("："[0]);
			
			string text = speakerParts[speakerParts.Length-1];
			string name = null;
			
			if (speakerParts.Length>1) {
				string[] nameLines=speakerParts[0].Split("\n"[0]);
				name=nameLines[nameLines.Length-1];
				if (name=="衛雲") dialogHost = 0;  // 自己
				else {
					// Other speakers get a four-space indent and are drawn in the name strip at
					// the top of their box.
					name="    "+name;
					dialogHost=1;  // 別人
				}
			} else dialogHost=2;  // 東西
  			
			
			if (pieces.Length>=2 && objImage!=null) ShowImageScroll((Array)pieces);
			
			displayTotal=aFrame.displayLines.length;
			
			// The box skin background is swapped per host before drawing, so one style renders all
			// three frame looks.
			GUI.skin.box.normal.background=dialogFrameTex[dialogHost];
			
			GUI.Box(dialogRect[dialogHost],"");
			
			if (dialogHost==1) GUI.Label(new Rect(dialogRect[dialogHost].x+25*Globals.scrFactor.x, dialogRect[dialogHost].y+50*Globals.scrFactor.y, dialogRect[dialogHost].width-25*Globals.scrFactor.x, dialogRect[dialogHost].height-50*Globals.scrFactor.y), text);
				else if (dialogHost==0) GUI.Label(new Rect(dialogRect[dialogHost].x+27*Globals.scrFactor.x, dialogRect[dialogHost].y+17*Globals.scrFactor.y, dialogRect[dialogHost].width-27*Globals.scrFactor.x, dialogRect[dialogHost].height-17*Globals.scrFactor.y), text);
					else GUI.Label(new Rect(dialogRect[dialogHost].x+27*Globals.scrFactor.x, dialogRect[dialogHost].y+14*Globals.scrFactor.y, dialogRect[dialogHost].width-27*Globals.scrFactor.x, dialogRect[dialogHost].height-14*Globals.scrFactor.y), text);
			if (dialogHost==1) GUI.Label(new Rect(dialogRect[dialogHost].x, dialogRect[dialogHost].y+10, dialogRect[dialogHost].width, 40), name);
			
			
//============================= dialog "cont/end" button ==================================
			if (aFrame.buttons==null || displayCount<displayTotal-1) {	// no dialog buttons or next line
				if (displayCount<displayTotal-1) GUI.skin.button.normal.background = Globals.contDialogBtnTex;
				else GUI.skin.button.normal.background = Globals.endDialogBtnTex;
				if (GUI.Button(dialogDefaultBtnRect[dialogHost],"")) doButtonAction(-1);
			} else {	// option buttons
				int numButtons = aFrame.buttons.length;
				
				// Buttons are spaced evenly over 770 scaled units, for example 256 apart for three
				// buttons at scale 1.
				int widthPerButton=(int)(770*Globals.scrFactor.x/numButtons);
				int tmpWidth=widthPerButton>=Globals.maxBtnWidth ? Globals.maxBtnWidth : widthPerButton;
				
				// Options sit 10 pixels above the bottom edge of the current box.
				button_y = (int)(dialogRect[dialogHost].y + dialogRect[dialogHost].height-10 - buttonHeight);
  			
				for (int i=0;i<numButtons;i++) {
					string button=(string)aFrame.buttons[i];
	  			
	  				// Each width is rebuilt from the label: at least three characters, 40 units
	  				// per character, or 66 when scrFactor.x is 2; a three-letter label at scale 1
	  				// is 120 wide.
	  				tmpWidth = (button.Length>=3 ? button.Length : 3) * (Globals.scrFactor.x != 2 ? 40 : 66);
					
					GUI.skin.button.normal.background = Globals.optionDialogBtnTex;
					if (GUI.Button(new Rect(dialogRect[dialogHost].x+widthPerButton*i+20*Globals.scrFactor.x, button_y+0, tmpWidth, buttonHeight),button)) doButtonAction(i);
				}
			}
		} else {
			// Runs when state is past the last frame: hides the dialog and releases the same
			// globals that showDialog set.
			Debug.Log (this.name+" dialog state: "+state+" is larger than array");
			isShowDialog = false;
			Globals.onDialog=false;
			Globals.lockWindow=false;
			Globals.freezeTheOne = false;
		}
		
		} // end if isShowDialog
	}
	
	public override void OnActivate () {
	}

	public override void activate() {
		base.activate();
		showDialog();
	}


	/// <summary>
	/// Each click advances one line; with three lines, the first two clicks only step forward, and
	/// the third resets the counter, calls OnClickButton with the clicked index, then requests a
	/// close.
	/// </summary>
	public virtual void doButtonAction (int buttonIndex) {
		
		displayCount++;
		
		lastBtn=buttonIndex;
		
		if (displayCount<displayTotal) return;
		
		displayCount=0;
		
		this.OnClickButton(buttonIndex);	// function inherited from child

		this.closeDialog();
		
	}
	
	/// <summary>
	/// Does nothing while another window holds Globals.lockWindow, so a second dialog cannot open
	/// over the first.
	/// </summary>
	public virtual void showDialog() {
		if (!Globals.lockWindow) {
			isShowDialog=true;
			Globals.lockWindow=true;
			
			Globals.onDialog = true;
			
			
			Globals.DBG("to freeze in TDC");
			Globals.freezeTheOne = true;
			
		}
	}
	
	/// <summary>
	/// Only flags the close; hiding and releasing the globals wait for LateUpdate, which then runs
	/// OnCloseDialog.
	/// </summary>
	public virtual void closeDialog() {
		tempShowDialog=false;
	}
	
	public virtual void OnClickButton(int buttonId) {
	}
	
	public virtual void OnShowDialog() {
	}
	
	public virtual void OnCloseDialog() {
	}

	public virtual void LateUpdate() {
		if (!tempShowDialog) {
			tempShowDialog=true;
			isShowDialog=false;
			Globals.onDialog=false;
			Globals.lockWindow=false;
		
			Globals.freezeTheOne = false;
			OnCloseDialog();
		}
	}
	
	/// <summary>
	/// Draws one 92-unit image for each entry between the first and last element of the split line,
	/// 100 units apart inside a scroll view; each entry is parsed as an int index into objImage.
	/// </summary>
	public virtual void ShowImageScroll(Array shortAry) {

	    	int slot=0;
	    	string keyName;
	    	
	    	scrollPosition = GUI.BeginScrollView(scrollRect[dialogHost], scrollPosition, new Rect(0, 0, 800*Globals.scrFactor.x, 100*Globals.scrFactor.y), new GUIStyle(), new GUIStyle());

	    	for (int i=1;i<shortAry.length-1;i++) {
	    		keyName=(string)shortAry[i];
	    		GUI.Box(new Rect(100*slot*Globals.scrFactor.x, 5, 92*Globals.scrFactor.x, 92*Globals.scrFactor.y), objImage[int.Parse(keyName)], Globals.mySkin.box);
		    	slot++;
		    }

		GUI.EndScrollView ();
	}
	
	/// <summary>
	/// Replaces image 0, so lines that name index 0 show this texture.
	/// </summary>
	public virtual void SetDialogImage(Texture2D tex) {
		if (objImage!=null) objImage[0]=tex;
	}
}
