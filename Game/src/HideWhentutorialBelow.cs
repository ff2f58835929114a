/*
 * On Awake, destroys its object while the tutorial step is before step.
 */
using UnityEngine;

public class HideWhentutorialBelow : MonoBehaviour {
	public eTutorial step;

	public void Awake() {
		if(Tutorial.GetStep() < (int)step)
			Destroy(gameObject);
	}
}
