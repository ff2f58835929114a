/// <summary>
/// Answer of a Condition_… method (see ShowWhenScriptCondition).
/// </summary>
public class ShowWhenScriptConditionResult
{
	public bool ret;
}
