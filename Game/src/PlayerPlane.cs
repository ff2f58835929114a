public class PlayerPlane
{
	public int type;
	public int colorID;
	public PlaneColorSetup colorSetup;
	public bool isDefaultPlane;
	public bool damaged;
	/// <summary>
	/// Fuel one mission of this plane takes.
	/// </summary>
	public int fuel = 300;
	/// <summary>
	/// One entry per seat: the skill its pilot needs.
	/// </summary>
	public ePilotSkill[] pilotTypes = new ePilotSkill[] { ePilotSkill.pilot, ePilotSkill.bombardier, ePilotSkill.gunner };
	/// <summary>
	/// The pilot in each seat, null when empty.
	/// </summary>
	public Pilot[] crew = new Pilot[3];

	public bool IsDamaged()
	{
		return damaged;
	}

	public void FinishRepair()
	{
		damaged = false;
		Player.repairsDone++;
	}

	public string GetName()
	{
		return Trl.Get("tPlane_" + type);
	}

	public ePilotSkill[] GetPilotTypes()
	{
		return pilotTypes;
	}
}
