/// <summary>
/// Two members: none has the value 0 and premium has the value 1.
/// </summary>
public enum eCondition
{
	none,
	premium
}
