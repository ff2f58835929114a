/// <summary>
/// Casts to an index into Player.structures, which starts with six counts.
/// </summary>
public enum eBuilding
{
	hangar,
	workshop,
	barracks,
	fuelTank,
	baloon,
	aa
}
