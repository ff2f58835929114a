using UnityEngine;

/// <summary>
/// Yes button of the message box (also pressed by the box after a purchase): tells the box yes
/// and closes it.
/// </summary>
public class IAP_click_close_Yes : MonoBehaviour
{
	public void Click()
	{
		MessageBox.instance.Yes();
		MessageBox.instance.gameObject.SetActive(false);
	}
}
