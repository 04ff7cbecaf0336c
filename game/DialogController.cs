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
		new Rect(Screen.width - 800 * Globals.scrFactor.x, Screen.height - 160 * Globals.scrFactor.y, 800 * Globals.scrFactor.x, 160 * Globals.scrFactor.y),
		new Rect(0f, Screen.height - 200 * Globals.scrFactor.y, 800 * Globals.scrFactor.x, 200 * Globals.scrFactor.y),
		new Rect(Screen.width / 2 - 400 * Globals.scrFactor.x, Screen.height / 2 - 156 * Globals.scrFactor.y, 800 * Globals.scrFactor.x, 312 * Globals.scrFactor.y)
	};

	private Rect[] dialogDefaultBtnRect = new Rect[3]
	{
		new Rect(Screen.width - 93 * Globals.scrFactor.x - 25, Screen.height - 93 * Globals.scrFactor.y - 10, 93 * Globals.scrFactor.x, 93 * Globals.scrFactor.y),
		new Rect(707 * Globals.scrFactor.x - 15, Screen.height - 93 * Globals.scrFactor.y - 10, 93 * Globals.scrFactor.x, 93 * Globals.scrFactor.y),
		new Rect(Screen.width / 2 + 400 * Globals.scrFactor.x - 93 * Globals.scrFactor.x - 15, Screen.height / 2 - 93 * Globals.scrFactor.y - 10, 93 * Globals.scrFactor.x, 93 * Globals.scrFactor.y)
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
			Array lines = (Array)txtFile.text.Split('\n');
			Array keptLines = new Array();
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(lines);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				string line = (string)((!(current is string)) ? RuntimeServices.Coerce(current, typeof(string)) : current);
				if (line.Length <= 0)
				{
					continue;
				}
				var commentPos = line.IndexOf("//");
				UnityRuntimeServices.Update(enumerator, line);
				if (commentPos != -1)
				{
					line = line.Substring(0, commentPos);
					UnityRuntimeServices.Update(enumerator, line);
				}
				keptLines.Add(line);
				UnityRuntimeServices.Update(enumerator, line);
			}
			string scenario = keptLines.Join("\n");
			// '#' separates frames; frame i is shown for state i.
			Array frameTexts = (Array)scenario.Split('#');
			IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(frameTexts);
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
			object frameObj = dialogFrameAry[state];
			DialogFrame dialogFrame = (DialogFrame)((!(frameObj is DialogFrame)) ? RuntimeServices.Coerce(frameObj, typeof(DialogFrame)) : frameObj);
			object lineObj = dialogFrame.displayLines[displayCount];
			string line = (string)((!(lineObj is string)) ? RuntimeServices.Coerce(lineObj, typeof(string)) : lineObj);
			// The text is what follows the last '>'; a speaker stands before the full-width colon
			// '：', and only 衛雲 is the hero (host 0), others host 1, no speaker host 2.
			string[] pieces = line.Split('>');
			string[] speakerParts = pieces[pieces.Length - 1].Split('：');
			string spoken = speakerParts[speakerParts.Length - 1];
			string speaker = null;
			if (speakerParts.Length > 1)
			{
				string[] nameLines = speakerParts[0].Split('\n');
				speaker = nameLines[nameLines.Length - 1];
				if (speaker == "衛雲")
				{
					dialogHost = 0;
				}
				else
				{
					speaker = RuntimeServices.op_Addition("    ", speaker);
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
				int widthPerButton = (int)(770f * Globals.scrFactor.x / length);
				int btnWidth = ((widthPerButton >= Globals.maxBtnWidth) ? Globals.maxBtnWidth : widthPerButton);
				button_y = (int)(dialogRect[dialogHost].y + dialogRect[dialogHost].height - 10f - buttonHeight);
				for (int i = 0; i < length; i++)
				{
					object labelObj = dialogFrame.buttons[i];
					string label = (string)((!(labelObj is string)) ? RuntimeServices.Coerce(labelObj, typeof(string)) : labelObj);
					// Each button is sized by its label, at least 3 characters.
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
