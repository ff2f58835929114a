/// <summary>
/// Seat requirements in PlayerPlane.pilotTypes, saved as ints under "seats".
/// </summary>
public enum ePilotSkill
{
	pilot,
	bombardier,
	gunner,
	radioman
}
