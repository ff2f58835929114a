public class PilotsInPlane
{
	/// <summary>
	/// The seat being filled: MenuPilots lists only pilots with this skill in assign mode.
	/// </summary>
	public static ePilotSkill pilotType;
}
