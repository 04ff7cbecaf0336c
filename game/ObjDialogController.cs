/*
 * Loads a scenario text asset into a list of DialogFrame objects at Start, then draws the current
 * frame on every OnGUI pass while isShowDialog is set. The field state selects the frame and
 * displayCount selects the line within it. Each click goes through doButtonAction, which advances
 * the line; after the last line it calls OnClickButton and closeDialog. closeDialog only raises a
 * flag, and LateUpdate then clears isShowDialog and the shared Globals flags and calls
 * OnCloseDialog, so closing happens after the GUI pass. Subclasses hook in through OnShowDialog,
 * OnClickButton and OnCloseDialog.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;
using Object = UnityEngine.Object;
using UnityBuiltins = UnityScript.Lang.UnityBuiltins;

[Serializable]
public class ObjDialogController : ObjController
{
	/// <summary>
	/// Index into dialogFrameAry. If it reaches the frame count, OnGUI hides the dialog and
	/// releases the Globals flags instead of drawing.
	/// </summary>
	public int state;

	private GUISkin customSkin;

	/// <summary>
	/// Design sizes are scaled by Globals.scrFactor when the object is constructed; with
	/// scrFactor.x of 2, dialogWidth is 1440.
	/// </summary>
	private int dialogWidth = (int)(720 * Globals.scrFactor.x);

	private int dialogHeight = (int)(235 * Globals.scrFactor.y);

	private int buttonWidth = (int)(300 * Globals.scrFactor.x);

	private int buttonHeight = (int)(50 * Globals.scrFactor.y);

	private string buttonText = "確定";

	public TextAsset txtFile;

	public Texture2D[] objImage;

	/// <summary>
	/// Indexed by dialogHost, like dialogRect, dialogDefaultBtnRect and scrollRect.
	/// </summary>
	private Texture2D[] dialogFrameTex = new Texture2D[3]
	{
		Globals.meSayTex,
		Globals.heSayTex,
		Globals.objSayTex
	};

	private Texture2D[] btnTex = new Texture2D[2]
	{
		Globals.contDialogBtnTex,
		Globals.endDialogBtnTex
	};

	/// <summary>
	/// Frame placement per dialogHost: 0 sits at the bottom-right, 1 at the bottom-left, and 2 is
	/// an 800x312 design-unit box centred on the screen.
	/// </summary>
	private Rect[] dialogRect = new Rect[3]
	{
		new Rect(Screen.width - 800 * Globals.scrFactor.x, Screen.height - 160 * Globals.scrFactor.y, 800 * Globals.scrFactor.x, 160 * Globals.scrFactor.y),
		new Rect(0f, Screen.height - 200 * Globals.scrFactor.y, 800 * Globals.scrFactor.x, 200 * Globals.scrFactor.y),
		new Rect(Screen.width / 2 - 400 * Globals.scrFactor.x, Screen.height / 2 - 156 * Globals.scrFactor.y, 800 * Globals.scrFactor.x, 312 * Globals.scrFactor.y)
	};

	/// <summary>
	/// A 93-unit square continue/end button placed near the right edge of the matching frame.
	/// </summary>
	private Rect[] dialogDefaultBtnRect = new Rect[3]
	{
		new Rect(Screen.width - 93 * Globals.scrFactor.x - 25, Screen.height - 93 * Globals.scrFactor.y - 10, 93 * Globals.scrFactor.x, 93 * Globals.scrFactor.y),
		new Rect(707 * Globals.scrFactor.x - 15, Screen.height - 93 * Globals.scrFactor.y - 10, 93 * Globals.scrFactor.x, 93 * Globals.scrFactor.y),
		new Rect(Screen.width / 2 + 400 * Globals.scrFactor.x - 93 * Globals.scrFactor.x - 15, Screen.height / 2 - 93 * Globals.scrFactor.y - 10, 93 * Globals.scrFactor.x, 93 * Globals.scrFactor.y)
	};

	protected bool restartDialog;

	/// <summary>
	/// Holds the index last passed to doButtonAction; -1 means the default continue/end button.
	/// </summary>
	protected int lastBtn = -1;

	private Vector2 scrollPosition = Vector2.zero;

	private Array dialogFrameAry = new Array();

	/// <summary>
	/// Line index inside the current frame; it is reset to 0 when the frame's last line is clicked.
	/// </summary>
	private int displayCount;

	/// <summary>
	/// Cached from displayLines.length in OnGUI and read by doButtonAction to detect the end of a
	/// frame.
	/// </summary>
	private int displayTotal;

	private int center_x = Screen.width / 2;

	private int center_y = Screen.height / 2;

	private int box_x;

	private int button_y;

	/// <summary>
	/// 0 for one specific speaker name, 1 for any other named speaker, 2 when the line has no
	/// speaker.
	/// </summary>
	private int dialogHost;

	/// <summary>
	/// Set to false to ask LateUpdate to close the dialog.
	/// </summary>
	protected bool tempShowDialog = true;

	/// <summary>
	/// A 100-unit-tall image strip placed 120 pixels above the top of each matching frame.
	/// </summary>
	private Rect[] scrollRect = new Rect[3]
	{
		new Rect(Screen.width - 800 * Globals.scrFactor.x, Screen.height - 160 * Globals.scrFactor.y - 120f, 800 * Globals.scrFactor.x, 100 * Globals.scrFactor.y),
		new Rect(0f, Screen.height - 200 * Globals.scrFactor.y - 120f, 800 * Globals.scrFactor.x, 100 * Globals.scrFactor.y),
		new Rect(Screen.width / 2 - 400 * Globals.scrFactor.x, Screen.height / 2 - 156 * Globals.scrFactor.y - 120f, 800 * Globals.scrFactor.x, 100 * Globals.scrFactor.y)
	};

	public ObjDialogController()
	{
		box_x = center_x - dialogWidth / 2;
		// Initial value only; OnGUI overwrites button_y whenever it draws option buttons.
		button_y = Screen.height - buttonHeight;
	}

	public override void Start()
	{
		base.Start();
		customSkin = Globals.joeSkin;
		if (!customSkin)
		{
			print("GameGUISkin not found, please put it in `Resources' forder");
		}
		if ((bool)txtFile)
		{
			Array lines = (Array)txtFile.text.Split('\n');
			Array keptLines = new Array();
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(lines);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				// Coerces each entry to a string.
				string line = (string)((!(current is string)) ? RuntimeServices.Coerce(current, typeof(string)) : current);
				// Only lines that are already empty are skipped. The check runs before comment
				// stripping, so a line holding only a comment is kept as an empty line.
				if (line.Length <= 0)
				{
					continue;
				}
				// Everything from the first "//" onward is removed; "A：hi // note" becomes "A：hi
				// ".
				var commentPos = line.IndexOf("//");
				// Writes the current value back into the collection being enumerated.
				UnityRuntimeServices.Update(enumerator, line);
				if (commentPos != -1)
				{
					line = line.Substring(0, commentPos);
					UnityRuntimeServices.Update(enumerator, line);
				}
				keptLines.Add(line);
				UnityRuntimeServices.Update(enumerator, line);
			}
			// The kept lines are rejoined and split on '#', so each '#' starts a new frame. Text
			// before the first '#' becomes frame 0: "a\n#b" gives frames "a\n" and "b".
			string scenario = keptLines.Join("\n");
			Array frameTexts = (Array)scenario.Split('#');
			IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(frameTexts);
			while (enumerator2.MoveNext())
			{
				object current2 = enumerator2.Current;
				string data = (string)((!(current2 is string)) ? RuntimeServices.Coerce(current2, typeof(string)) : current2);
				// OnGUI later reads displayLines and buttons from each frame built here.
				DialogFrame dialogFrame = new DialogFrame(data);
				UnityRuntimeServices.Update(enumerator2, data);
				dialogFrameAry.Add(dialogFrame);
			}
		}
		else
		{
			print(RuntimeServices.op_Addition("No scenario added on ", ((UnityEngine.Object)gameObject).name));
		}
	}

	public override void OnGUI()
	{
		if (isShowDialog)
		{
			// Runs on every GUI pass while the dialog is shown, before anything is drawn.
			OnShowDialog();
			GUI.skin = customSkin;
			if (state >= dialogFrameAry.length)
			{
				Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(name, " dialog state: "), (object)state), " is larger than array"));
				isShowDialog = false;
				Globals.onDialog = false;
				Globals.lockWindow = false;
				Globals.freezeTheOne = false;
				return;
			}
			object frameObj = dialogFrameAry[state];
			DialogFrame dialogFrame = (DialogFrame)((!(frameObj is DialogFrame)) ? RuntimeServices.Coerce(frameObj, typeof(DialogFrame)) : frameObj);
			object lineObj = dialogFrame.displayLines[displayCount];
			string line = (string)((!(lineObj is string)) ? RuntimeServices.Coerce(lineObj, typeof(string)) : lineObj);
			// The last '>' piece holds the text to show, and any middle pieces are image indices.
			// For "x>2>5>A：hi", images 2 and 5 are shown, the speaker is "A" and the spoken text
			// is "hi".
			string[] pieces = line.Split('>');
			// Splits on the full-width colon, not an ASCII colon.
			string[] speakerParts = pieces[pieces.Length - 1].Split('：');
			string spoken = speakerParts[speakerParts.Length - 1];
			string speaker = null;
			if (speakerParts.Length > 1)
			{
				// Only the last text line before the colon counts as the speaker name.
				string[] nameLines = speakerParts[0].Split('\n');
				speaker = nameLines[nameLines.Length - 1];
				if (speaker == "衛雲")
				{
					dialogHost = 0;
				}
				else
				{
					// The four-space prefix indents the name label, which is drawn only for host
					// 1.
					speaker = RuntimeServices.op_Addition("    ", speaker);
					dialogHost = 1;
				}
			}
			else
			{
				dialogHost = 2;
			}
			// With exactly two pieces, ShowImageScroll opens its scroll view but draws no image.
			if (pieces.Length >= 2 && objImage != null)
			{
				ShowImageScroll((Array)pieces);
			}
			displayTotal = dialogFrame.displayLines.length;
			// Swaps the shared skin's box background before drawing, so the texture matches the
			// host.
			GUI.skin.box.normal.background = dialogFrameTex[dialogHost];
			GUI.Box(dialogRect[dialogHost], string.Empty);
			if (dialogHost == 1)
			{
				GUI.Label(new Rect(dialogRect[dialogHost].x + 25 * Globals.scrFactor.x, dialogRect[dialogHost].y + 50 * Globals.scrFactor.y, dialogRect[dialogHost].width - 25 * Globals.scrFactor.x, dialogRect[dialogHost].height - 50 * Globals.scrFactor.y), spoken);
			}
			else if (dialogHost == 0)
			{
				GUI.Label(new Rect(dialogRect[dialogHost].x + 27 * Globals.scrFactor.x, dialogRect[dialogHost].y + 17 * Globals.scrFactor.y, dialogRect[dialogHost].width - 27 * Globals.scrFactor.x, dialogRect[dialogHost].height - 17 * Globals.scrFactor.y), spoken);
			}
			else
			{
				GUI.Label(new Rect(dialogRect[dialogHost].x + 27 * Globals.scrFactor.x, dialogRect[dialogHost].y + 14 * Globals.scrFactor.y, dialogRect[dialogHost].width - 27 * Globals.scrFactor.x, dialogRect[dialogHost].height - 14 * Globals.scrFactor.y), spoken);
			}
			if (dialogHost == 1)
			{
				GUI.Label(new Rect(dialogRect[dialogHost].x, dialogRect[dialogHost].y + 10f, dialogRect[dialogHost].width, 40f), speaker);
			}
			// Draws the single default button while lines remain or when the frame has no option
			// buttons. The continue texture is used before the last line and the end texture on
			// it.
			if (RuntimeServices.EqualityOperator(dialogFrame.buttons, (object)null) || displayCount < displayTotal - 1)
			{
				if (displayCount < displayTotal - 1)
				{
					GUI.skin.button.normal.background = Globals.contDialogBtnTex;
					if (GUI.Button(dialogDefaultBtnRect[dialogHost], string.Empty))
					{
						doButtonAction(-1);
					}
				}
				else
				{
					GUI.skin.button.normal.background = Globals.endDialogBtnTex;
					if (GUI.Button(dialogDefaultBtnRect[dialogHost], string.Empty))
					{
						doButtonAction(-1);
					}
				}
			}
			else
			{
				// Buttons are spaced across 770 design units split evenly. Each button's width
				// comes from its label: max(length, 3) times 66 when scrFactor.x is 2, else times
				// 40. With two buttons at scale 1, the spacing is 385 and a five-character label
				// is 200 wide.
				int length = dialogFrame.buttons.length;
				int widthPerButton = (int)(770f * Globals.scrFactor.x / length);
				int btnWidth = ((widthPerButton >= Globals.maxBtnWidth) ? Globals.maxBtnWidth : widthPerButton);
				// Aligns the buttons 10 pixels above the bottom edge of the frame.
				button_y = (int)(dialogRect[dialogHost].y + dialogRect[dialogHost].height - 10f - buttonHeight);
				for (int i = 0; i < length; i++)
				{
					object labelObj = dialogFrame.buttons[i];
					string label = (string)((!(labelObj is string)) ? RuntimeServices.Coerce(labelObj, typeof(string)) : labelObj);
					btnWidth = (label.Length >= 3 ? label.Length : 3) * ((Globals.scrFactor.x == 2) ? 66 : 40);
					GUI.skin.button.normal.background = Globals.optionDialogBtnTex;
					if (GUI.Button(new Rect(dialogRect[dialogHost].x + widthPerButton * i + 20 * Globals.scrFactor.x, button_y, btnWidth, buttonHeight), label))
					{
						doButtonAction(i);
					}
				}
			}
		}
	}

	public override void activate()
	{
		base.activate();
		showDialog();
	}

	/// <summary>
	/// Advances one line per click. With displayTotal 3, the first two clicks advance, and the
	/// third resets to 0, reports the index to OnClickButton and requests closing.
	/// </summary>
	public virtual void doButtonAction(int buttonIndex)
	{
		displayCount++;
		lastBtn = buttonIndex;
		if (displayCount >= displayTotal)
		{
			displayCount = 0;
			OnClickButton(buttonIndex);
			closeDialog();
		}
	}

	/// <summary>
	/// Opens only while Globals.lockWindow is clear and then takes the lock, so no second dialog
	/// can open while this one holds it.
	/// </summary>
	public virtual void showDialog()
	{
		if (!Globals.lockWindow)
		{
			isShowDialog = true;
			Globals.onDialog = true;
			Globals.lockWindow = true;
			Globals.DBG("to freeze in ODC");
			Globals.freezeTheOne = true;
		}
	}

	/// <summary>
	/// Closing is deferred to LateUpdate, so the current OnGUI pass can finish with its state
	/// intact.
	/// </summary>
	public virtual void closeDialog()
	{
		tempShowDialog = false;
	}

	public virtual void OnClickButton(int buttonId)
	{
	}

	public virtual void OnShowDialog()
	{
	}

	public virtual void OnCloseDialog()
	{
	}

	public virtual void LateUpdate()
	{
		// Clears the same flags as the overflow branch in OnGUI and re-arms tempShowDialog for the
		// next opening.
		if (!tempShowDialog)
		{
			isShowDialog = false;
			tempShowDialog = true;
			Globals.onDialog = false;
			Globals.lockWindow = false;
			Globals.freezeTheOne = false;
			OnCloseDialog();
		}
	}

	public virtual void ShowImageScroll(Array shortAry)
	{
		int slot = 0;
		string indexText = null;
		scrollPosition = GUI.BeginScrollView(scrollRect[dialogHost], scrollPosition, new Rect(0f, 0f, 800 * Globals.scrFactor.x, 100 * Globals.scrFactor.y), new GUIStyle(), new GUIStyle());
		// Skips the first and last pieces; each middle piece is parsed as an int index into
		// objImage and drawn in a slot 100 units to the right of the previous one.
		for (var i = 1; i < shortAry.length - 1; i++)
		{
			object current = shortAry[i];
			indexText = (string)((!(current is string)) ? RuntimeServices.Coerce(current, typeof(string)) : current);
			GUI.Box(new Rect(100 * slot * Globals.scrFactor.x, 5f, 92 * Globals.scrFactor.x, 92 * Globals.scrFactor.y), objImage[UnityBuiltins.parseInt(indexText)], Globals.mySkin.box);
			slot++;
		}
		GUI.EndScrollView();
	}

	public virtual void SetDialogImage(Texture2D tex)
	{
		// Does nothing if objImage is not assigned; otherwise replaces image slot 0.
		if (objImage != null)
		{
			objImage[0] = tex;
		}
	}
}
