using UnityEngine;

/// <summary>
/// Colors of a plane paint scheme, indexed by eColorSetup, and its decals (decalFront, decalSide).
/// </summary>
[System.Serializable]
public class PlaneColorSetup
{
	public int id;
	public Color[] colors = new Color[6];
	public int[] decals = new int[2];

	public PlaneColorSetup Copy()
	{
		PlaneColorSetup s = new PlaneColorSetup();
		s.id = id;
		s.colors = (Color[])colors.Clone();
		s.decals = (int[])decals.Clone();
		return s;
	}
}
