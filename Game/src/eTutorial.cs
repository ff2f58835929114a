/// <summary>
/// Tutorial.step is compared with pilots (57) and finished (100).
/// </summary>
public enum eTutorial
{
	start = 0,
	pilots = 57,
	finished = 100
}
