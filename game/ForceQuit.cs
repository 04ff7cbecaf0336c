/// <summary>
/// While forceQuit is set, menuMain draws no menu.
/// </summary>
public class ForceQuit {
	public static bool forceQuit = false;
}
