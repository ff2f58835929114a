/// <summary>
/// num equals five, the number of members before it.
/// </summary>
public enum eNation
{
	us,
	en,
	rus,
	ger,
	jap,
	num
}
