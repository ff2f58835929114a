/// <summary>
/// PlaneSteering never picks a plane whose Hull has the party friend.
/// </summary>
public enum eParty
{
	friend,
	enemy
}
