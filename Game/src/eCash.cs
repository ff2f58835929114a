/// <summary>
/// Player.GetCash returns fuel for any member besides gold and silver.
/// </summary>
public enum eCash
{
	gold,
	silver,
	fuel
}
