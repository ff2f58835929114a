using UnityEngine;

/// <summary>
/// Shows highQualityOnly only while the graphics setting is not low; reapplied whenever
/// changeQuality is set.
/// </summary>
public class Weather : MonoBehaviour
{
	public static bool changeQuality = true;
	public GameObject[] highQualityOnly;

	public void Update()
	{
		if (!changeQuality)
			return;
		changeQuality = false;

		foreach (GameObject g in highQualityOnly)
			if (g != null)
				g.SetActive(!MUI_data.Get(eCheck.graphics));
	}
}
