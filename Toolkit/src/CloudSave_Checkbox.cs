/*
 * Shows the checked state by swapping the renderer's material: the material it starts with stands
 * for checked and materialOff for unchecked. A click flips the state and, if objectToCall is set,
 * sends functionToCall to that object with the new value.
 */
using UnityEngine;

public class CloudSave_Checkbox : MonoBehaviour
{
	public bool isCheckedVal = false;

	public GameObject objectToCall = null;
	public string functionToCall = null;

	public Material materialOff = null;
	/// <summary>
	/// Captured from the renderer in Start, so changeMaterial does nothing until Start has run;
	/// before then, setting isChecked only stores the value.
	/// </summary>
	private Material materialOn = null;

	//---------------------------------------------------------------------------
	private void Start()
	{
		materialOn = GetComponent<Renderer>().material;
		changeMaterial();
	}

	//----------------------------------------------------------------
	public bool isChecked
	{
		get
		{
			return isCheckedVal;
		}

		set
		{
			isCheckedVal = value;
			changeMaterial();
		}
	}

	//---------------------------------------------------------------------------
	private void changeMaterial()
	{
		if (materialOn == null)
		{
			return;
		}

		if (isCheckedVal)
		{
			GetComponent<Renderer>().material = materialOn;
		}
		else
		{
			GetComponent<Renderer>().material = materialOff;
		}
	}

	//---------------------------------------------------------------------------
	private void Click()
	{
		isChecked = !isChecked;
		if (objectToCall)
		{
			objectToCall.SendMessage(functionToCall, isChecked, SendMessageOptions.DontRequireReceiver);
		}
	}
}
