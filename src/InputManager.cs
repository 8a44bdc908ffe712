/// <summary>
/// Static flags saying which player actions are currently allowed.
/// </summary>
public class InputManager {

	public static bool attackActive;
	public static bool demonSightActive;
	public static bool motionActive;
	public static bool mouseActive;
}
