/// <summary>
/// TorpedoBay passes torpedo to MissileManager.GetDummy to get its dummy prefab.
/// </summary>
public enum eMissile
{
	bombSmall,
	bombMed,
	bombBig,
	bombHuge,
	torpedo
}
