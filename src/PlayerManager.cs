/// <summary>
/// Static kill tally raised by each accepted kill; only the tests reset it.
/// </summary>
public class PlayerManager {

	public static int killCount;
}
