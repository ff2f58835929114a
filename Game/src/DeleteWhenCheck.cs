/*
 * On Start, destroys its object when the check's value differs from notChecked.
 */
using UnityEngine;

public class DeleteWhenCheck : MonoBehaviour {
	public eCheck check;
	public bool notChecked;

	public void Start() {
		if(MUI_data.Get(check) != notChecked)
			Destroy(gameObject);
	}
}
