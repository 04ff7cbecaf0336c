using Array = UnityScript.Lang.Array;

/// <summary>
/// One '#' block of a scenario text. Each non-empty line is a display line, shown one per click;
/// a line starting with '*' is an option button label (the '*' dropped), shown in order on the
/// frame's last line. buttons stays null when the block has no such line.
/// </summary>
public class DialogFrame {
	public Array displayLines = new Array();
	public Array buttons;
	
	public DialogFrame(string block) {
		foreach (string line in block.Split("\n"[0])) {
			if (line.Trim().Length == 0) continue;
			if (line[0] == '*') {
				if (buttons == null) buttons = new Array();
				buttons.Add(line.Substring(1));
			} else displayLines.Add(line);
		}
	}
}
