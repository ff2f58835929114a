public class Pilot
{
	public int[] skills = new int[4];
	public ePilotState state;

	/// <summary>
	/// A recruit knows only the given skill, at level 1.
	/// </summary>
	public void Init(ePilotSkill type)
	{
		skills[(int)type] = 1;
		state = ePilotState.inBase;
	}

	public int GetSkill(int i)
	{
		return skills[i];
	}

	public ePilotState GetState()
	{
		return state;
	}

	public bool IsWounded()
	{
		return state == ePilotState.wounded;
	}

	public void Heal()
	{
		state = ePilotState.inBase;
	}
}
