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
	public int state;

	private GUISkin customSkin;

	private int dialogWidth = (int)(720 * Globals.scrFactor.x);

	private int dialogHeight = (int)(235 * Globals.scrFactor.y);

	private int buttonWidth = (int)(300 * Globals.scrFactor.x);

	private int buttonHeight = (int)(50 * Globals.scrFactor.y);

	private string buttonText = "確定";

	public TextAsset txtFile;

	public Texture2D[] objImage;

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

	private Rect[] dialogRect = new Rect[3]
	{
		new Rect(Screen.width - 800 * Globals.scrFactor.x, (float)Screen.height - 160 * Globals.scrFactor.y, 800 * Globals.scrFactor.x, 160 * Globals.scrFactor.y),
		new Rect(0f, (float)Screen.height - 200 * Globals.scrFactor.y, 800 * Globals.scrFactor.x, 200 * Globals.scrFactor.y),
		new Rect((float)(Screen.width / 2) - 400 * Globals.scrFactor.x, (float)(Screen.height / 2) - 156 * Globals.scrFactor.y, 800 * Globals.scrFactor.x, 312 * Globals.scrFactor.y)
	};

	private Rect[] dialogDefaultBtnRect = new Rect[3]
	{
		new Rect((float)Screen.width - 93 * Globals.scrFactor.x - 25, (float)Screen.height - 93 * Globals.scrFactor.y - 10, 93 * Globals.scrFactor.x, 93 * Globals.scrFactor.y),
		new Rect(707 * Globals.scrFactor.x - 15, (float)Screen.height - 93 * Globals.scrFactor.y - 10, 93 * Globals.scrFactor.x, 93 * Globals.scrFactor.y),
		new Rect((float)(Screen.width / 2) + 400 * Globals.scrFactor.x - 93 * Globals.scrFactor.x - 15, (float)(Screen.height / 2) - 93 * Globals.scrFactor.y - 10, 93 * Globals.scrFactor.x, 93 * Globals.scrFactor.y)
	};

	protected bool restartDialog;

	protected int lastBtn = -1;

	private Vector2 scrollPosition = Vector2.zero;

	private Array dialogFrameAry = new Array();

	private int displayCount;

	private int displayTotal;

	private int center_x = Screen.width / 2;

	private int center_y = Screen.height / 2;

	private int box_x;

	private int button_y;

	private int dialogHost;

	protected bool tempShowDialog = true;

	private Rect[] scrollRect = new Rect[3]
	{
		new Rect(Screen.width - 800 * Globals.scrFactor.x, (float)Screen.height - 160 * Globals.scrFactor.y - 120f, 800 * Globals.scrFactor.x, 100 * Globals.scrFactor.y),
		new Rect(0f, (float)Screen.height - 200 * Globals.scrFactor.y - 120f, 800 * Globals.scrFactor.x, 100 * Globals.scrFactor.y),
		new Rect((float)(Screen.width / 2) - 400 * Globals.scrFactor.x, (float)(Screen.height / 2) - 156 * Globals.scrFactor.y - 120f, 800 * Globals.scrFactor.x, 100 * Globals.scrFactor.y)
	};

	public ObjDialogController()
	{
		// Field initializers run before this body, so dialogWidth and buttonHeight are already
		// scaled.
		box_x = center_x - dialogWidth / 2;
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
			// Blank lines are dropped and text after "//" is cut, so a line holding only a comment
			// stays as an empty line.
			Array array = (Array)txtFile.text.Split('\n');
			Array array2 = new Array();
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(array);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				string text = (string)((!(current is string)) ? RuntimeServices.Coerce(current, typeof(string)) : current);
				if (text.Length <= 0)
				{
					continue;
				}
				// The comment marker is looked for anywhere, so "//" inside dialogue text also
				// cuts the rest of that line.
				var num = text.IndexOf("//");
				UnityRuntimeServices.Update(enumerator, text);
				if (num != -1)
				{
					text = text.Substring(0, num);
					UnityRuntimeServices.Update(enumerator, text);
				}
				array2.Add(text);
				UnityRuntimeServices.Update(enumerator, text);
			}
			string s = array2.Join("\n");
			// '#' separates frames; text before the first '#' still becomes a frame of its own.
			Array array3 = (Array)s.Split('#');
			IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(array3);
			while (enumerator2.MoveNext())
			{
				object current2 = enumerator2.Current;
				string data = (string)((!(current2 is string)) ? RuntimeServices.Coerce(current2, typeof(string)) : current2);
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
			OnShowDialog();
			GUI.skin = customSkin;
			// A state past the end of the frame list closes the dialog at once and releases the
			// global locks instead of indexing out of range.
			if (state >= dialogFrameAry.length)
			{
				Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(name, " dialog state: "), (object)state), " is larger than array"));
				isShowDialog = false;
				Globals.onDialog = false;
				Globals.lockWindow = false;
				Globals.freezeTheOne = false;
				return;
			}
			object obj = dialogFrameAry[state];
			DialogFrame dialogFrame = (DialogFrame)((!(obj is DialogFrame)) ? RuntimeServices.Coerce(obj, typeof(DialogFrame)) : obj);
			object obj2 = dialogFrame.displayLines[displayCount];
			string text = (string)((!(obj2 is string)) ? RuntimeServices.Coerce(obj2, typeof(string)) : obj2);
			// Everything before the last '>' is an image list: "a>0>2>text" shows images 0 and 2,
			// and only the last piece is spoken text.
			string[] array = text.Split('>');
			// The split uses the full-width colon '：', so an ASCII ':' never marks a speaker; with
			// no '：' the line is narration (host 2).
			string[] array2 = array[array.Length - 1].Split('：');
			string text2 = array2[array2.Length - 1];
			string text3 = null;
			if (array2.Length > 1)
			{
				// The speaker name is the last line of the part before the colon, so earlier lines
				// in the same piece never become the name.
				string[] array3 = array2[0].Split('\n');
				text3 = array3[array3.Length - 1];
				// Only this exact name selects the hero frame (host 0); any other name uses the
				// other-speaker frame and gets four leading spaces.
				if (text3 == "衛雲")
				{
					dialogHost = 0;
				}
				else
				{
					text3 = RuntimeServices.op_Addition("    ", text3);
					dialogHost = 1;
				}
			}
			else
			{
				dialogHost = 2;
			}
			if (array.Length >= 2 && objImage != null)
			{
				ShowImageScroll((Array)array);
			}
			displayTotal = dialogFrame.displayLines.length;
			GUI.skin.box.normal.background = dialogFrameTex[dialogHost];
			GUI.Box(dialogRect[dialogHost], string.Empty);
			if (dialogHost == 1)
			{
				GUI.Label(new Rect(dialogRect[dialogHost].x + 25 * Globals.scrFactor.x, dialogRect[dialogHost].y + 50 * Globals.scrFactor.y, dialogRect[dialogHost].width - 25 * Globals.scrFactor.x, dialogRect[dialogHost].height - 50 * Globals.scrFactor.y), text2);
			}
			else if (dialogHost == 0)
			{
				GUI.Label(new Rect(dialogRect[dialogHost].x + 27 * Globals.scrFactor.x, dialogRect[dialogHost].y + 17 * Globals.scrFactor.y, dialogRect[dialogHost].width - 27 * Globals.scrFactor.x, dialogRect[dialogHost].height - 17 * Globals.scrFactor.y), text2);
			}
			else
			{
				GUI.Label(new Rect(dialogRect[dialogHost].x + 27 * Globals.scrFactor.x, dialogRect[dialogHost].y + 14 * Globals.scrFactor.y, dialogRect[dialogHost].width - 27 * Globals.scrFactor.x, dialogRect[dialogHost].height - 14 * Globals.scrFactor.y), text2);
			}
			if (dialogHost == 1)
			{
				GUI.Label(new Rect(dialogRect[dialogHost].x, dialogRect[dialogHost].y + 10f, dialogRect[dialogHost].width, 40f), text3);
			}
			// The default continue/end button shows on every line but the last, and on the last
			// line too when the frame has no option list; options only appear on a frame's last
			// line.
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
				int length = dialogFrame.buttons.length;
				// Spacing splits 770 scaled units among the options, e.g. 3 options at scale 1
				// gives 256 between left edges.
				int num = (int)(770f * Globals.scrFactor.x / length);
				int num2 = ((num >= Globals.maxBtnWidth) ? Globals.maxBtnWidth : num);
				button_y = (int)(dialogRect[dialogHost].y + dialogRect[dialogHost].height - 10f - (float)buttonHeight);
				for (int i = 0; i < length; i++)
				{
					object obj3 = dialogFrame.buttons[i];
					string text4 = (string)((!(obj3 is string)) ? RuntimeServices.Coerce(obj3, typeof(string)) : obj3);
					// The width computed above is overwritten here and now only sets the spacing;
					// each button is sized by its label, at least 3 characters, e.g. 5 characters
					// at scrFactor.x 2 gives 5*66 = 330.
					num2 = (text4.Length >= 3 ? text4.Length : 3) * ((Globals.scrFactor.x == (float)2) ? 66 : 40);
					GUI.skin.button.normal.background = Globals.optionDialogBtnTex;
					if (GUI.Button(new Rect(dialogRect[dialogHost].x + num * i + 20 * Globals.scrFactor.x, button_y, num2, buttonHeight), text4))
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
	/// Every click moves one line forward; only after the last line is the chosen index passed to
	/// OnClickButton and the count reset to 0 for the next opening.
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
	/// A dialog opens only when no other window holds the lock; otherwise the call does nothing.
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
	/// Closing is deferred to LateUpdate, so the OnGUI pass that handled the click finishes before
	/// the globals are released.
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

	/// <summary>
	/// Resets the deferred close flag and releases the global locks set in showDialog, then lets
	/// subclasses react.
	/// </summary>
	public virtual void LateUpdate()
	{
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
		int num = 0;
		string text = null;
		scrollPosition = GUI.BeginScrollView(scrollRect[dialogHost], scrollPosition, new Rect(0f, 0f, 800 * Globals.scrFactor.x, 100 * Globals.scrFactor.y), new GUIStyle(), new GUIStyle());
		// Entries 1 through length-2 are image indices; entry 0 and the final spoken text are
		// skipped. Each index must be a valid objImage slot or the lookup throws.
		for (var i = 1; i < shortAry.length - 1; i++)
		{
			object current = shortAry[i];
			text = (string)((!(current is string)) ? RuntimeServices.Coerce(current, typeof(string)) : current);
			GUI.Box(new Rect(100 * num * Globals.scrFactor.x, 5f, 92 * Globals.scrFactor.x, 92 * Globals.scrFactor.y), objImage[UnityBuiltins.parseInt(text)], Globals.mySkin.box);
			num++;
		}
		GUI.EndScrollView();
	}

	/// <summary>
	/// Slot 0 is replaced only when an image array is set; an empty array would throw here.
	/// </summary>
	public virtual void SetDialogImage(Texture2D tex)
	{
		if (objImage != null)
		{
			objImage[0] = tex;
		}
	}
}
