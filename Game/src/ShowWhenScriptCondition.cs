using UnityEngine;

/// <summary>
/// Asks receiver's method condition (e.g. BaseMenu's "Condition_IsTutorialFinished") each frame and
/// shows target only while the answer is true.
/// </summary>
public class ShowWhenScriptCondition : MonoBehaviour
{
	public GameObject receiver;
	public string condition;
	public GameObject target;

	public void OnEnable()
	{
		Check();
	}

	public void Update()
	{
		Check();
	}

	void Check()
	{
		ShowWhenScriptConditionResult result = new ShowWhenScriptConditionResult();
		receiver.SendMessage(condition, result);
		if (target.activeSelf != result.ret)
			target.SetActive(result.ret);
	}
}
