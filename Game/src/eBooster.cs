/// <summary>
/// Sizes Premium.boosterEnd, one end time per member, by member count.
/// </summary>
public enum eBooster
{
	oil_cost
}
