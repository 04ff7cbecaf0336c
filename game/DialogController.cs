using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

/// <summary>
/// A character who talks: NpcController plus the dialogue of ObjDialogController. The text file is
/// split into frames on '#'; state picks the frame, and a tap opens it.
/// </summary>
[Serializable]
public class DialogController : NpcController
{
	public int state;

	private GUISkin customSkin;

	private int buttonHeight = (int)(50 * Globals.scrFactor.y);

	public TextAsset txtFile;

	private Texture2D[] dialogFrameTex = new Texture2D[3]
	{
		Globals.meSayTex,
		Globals.heSayTex,
		Globals.objSayTex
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

	private Array dialogFrameAry = new Array();

	private int displayCount;

	private int displayTotal;

	private int button_y;

	private int dialogHost;

	protected bool tempShowDialog = true;

	/// <summary>
	/// Subclasses load the settings that saveState keeps.
	/// </summary>
	public virtual void Awake()
	{
	}

	public virtual void saveState()
	{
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
			// '#' separates frames; frame i is shown for state i.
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
				return;
			}
			object obj = dialogFrameAry[state];
			DialogFrame dialogFrame = (DialogFrame)((!(obj is DialogFrame)) ? RuntimeServices.Coerce(obj, typeof(DialogFrame)) : obj);
			object obj2 = dialogFrame.displayLines[displayCount];
			string text = (string)((!(obj2 is string)) ? RuntimeServices.Coerce(obj2, typeof(string)) : obj2);
			// The text is what follows the last '>'; a speaker stands before the full-width colon
			// '：', and only 衛雲 is the hero (host 0), others host 1, no speaker host 2.
			string[] array = text.Split('>');
			string[] array2 = array[array.Length - 1].Split('：');
			string text2 = array2[array2.Length - 1];
			string text3 = null;
			if (array2.Length > 1)
			{
				string[] array3 = array2[0].Split('\n');
				text3 = array3[array3.Length - 1];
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
			// Options appear only on a frame's last line; elsewhere the continue/end button.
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
				int num = (int)(770f * Globals.scrFactor.x / length);
				int num2 = ((num >= Globals.maxBtnWidth) ? Globals.maxBtnWidth : num);
				button_y = (int)(dialogRect[dialogHost].y + dialogRect[dialogHost].height - 10f - (float)buttonHeight);
				for (int i = 0; i < length; i++)
				{
					object obj3 = dialogFrame.buttons[i];
					string text4 = (string)((!(obj3 is string)) ? RuntimeServices.Coerce(obj3, typeof(string)) : obj3);
					// Each button is sized by its label, at least 3 characters.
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
	/// Every click moves one line forward; after the last line the chosen index goes to
	/// OnClickButton (and stays in lastBtn) and the dialog closes.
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

	public virtual void showDialog()
	{
		if (!Globals.lockWindow)
		{
			isShowDialog = true;
			Globals.onDialog = true;
			Globals.lockWindow = true;
			Globals.DBG("to freeze in DC");
			Globals.freezeTheOne = true;
		}
	}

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
	/// Closing is deferred to here, so the OnGUI pass that handled the click finishes first.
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
}
