public class Tokens
{
	/// <summary>
	/// The booster last clicked, shown by BoosterWindow.
	/// </summary>
	public static eBooster booster;
}
