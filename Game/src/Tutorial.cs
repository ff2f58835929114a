public class Tutorial
{
	/// <summary>
	/// The reached step (see eTutorial), saved with the Player.
	/// </summary>
	public static int step;

	static Tutorial()
	{
		Player.GetNation();
	}

	public static int GetStep()
	{
		return step;
	}

	public static bool IsFinished()
	{
		return step >= (int)eTutorial.finished;
	}

	public static bool ShowPilots()
	{
		return step >= (int)eTutorial.pilots;
	}
}
