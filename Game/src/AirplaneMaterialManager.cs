/*
 * Builds plane materials by copying the base material. Generate caches one material per color id,
 * filled from the setup with that id through GenerateS, or left as a plain copy when no setup
 * matches. Static calls go through the instance that woke last, so they need Awake to have run
 * first; Awake also empties the cache.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Makes plane materials from the base material: one per color id (cached), or one per custom setup.
/// </summary>
public class AirplaneMaterialManager : MonoBehaviour
{
	public Material baseMaterial;
	public PlaneColorSetup[] setups;

	public static AirplaneMaterialManager instance;
	static Dictionary<int, Material> generated = new Dictionary<int, Material>();

	public void Awake()
	{
		instance = this;
		generated.Clear();
	}

	public static PlaneColorSetup GetSetupByID(int id)
	{
		foreach (PlaneColorSetup s in instance.setups)
			if (s != null && s.id == id)
				return s;
		return null;
	}

	public static Material Generate(int id)
	{
		Material m;
		// A cached material that has since been destroyed reads as null here, so it is rebuilt.
		if (generated.TryGetValue(id, out m) && m != null)
			return m;

		PlaneColorSetup s = GetSetupByID(id);
		m = s != null ? GenerateS(s) : new Material(instance.baseMaterial);
		generated[id] = m;
		return m;
	}

	public static Material GenerateS(PlaneColorSetup s)
	{
		Material m = new Material(instance.baseMaterial);
		for (int i = 0; i < s.colors.Length; i++)
			m.SetColor("_Color" + i, s.colors[i]);
		m.SetTexture("_DecalFront", Resources.Load("PLANE_TEXTURES/decal" + s.decals[0]) as Texture2D);
		m.SetTexture("_DecalSide", Resources.Load("PLANE_TEXTURES/decal" + s.decals[1]) as Texture2D);
		return m;
	}
}
