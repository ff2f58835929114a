using UnityEngine;

/// <summary>
/// Scene light and fog colors per setup (0 is the hangar's), set as shader globals.
/// </summary>
public class ColorSetup : MonoBehaviour
{
	public Color[] lightColors;
	public Color[] fogColors;

	static ColorSetup instance;
	static int current;

	public void Awake()
	{
		instance = this;
		Set(current);
	}

	/// <summary>
	/// Kept for a ColorSetup that wakes later.
	/// </summary>
	public static void Set(int i)
	{
		current = i;
		if (instance == null)
			return;
		Shader.SetGlobalColor("_LightColor", instance.lightColors[i]);
		Shader.SetGlobalColor("_FogColor", instance.fogColors[i]);
	}
}
