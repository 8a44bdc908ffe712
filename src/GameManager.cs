/// <summary>
/// Static flag that the tutorial's start sets and its ending clears.
/// </summary>
public class GameManager {

	public static bool inGame;
}
