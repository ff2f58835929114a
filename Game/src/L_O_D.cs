using UnityEngine;

/// <summary>
/// Level of detail: shows the first level whose distance (times mul) is beyond the camera's
/// distance, and hides the others; beyond all of them nothing shows.
/// </summary>
public class L_O_D : MonoBehaviour
{
	public static float mul = 1f;
	public GameObject[] levels;
	public float[] distances;

	public void LateUpdate()
	{
		if (PlaneCamera.t == null)
			return;

		float d = Vector3.Distance(PlaneCamera.t.position, transform.position);
		bool shown = false;
		for (int i = 0; i < levels.Length; i++) {
			bool show = !shown && d < distances[i] * mul;
			shown |= show;
			levels[i].SetActive(show);
		}
	}
}
