using UnityEngine;

/// <summary>
/// Holds the ColorButtons of the picked eColorSetup slot: colors for the six swatches, decals for
/// the decal slots. The buttons' Click sends PaintColor or SetDecal here; the change goes into the
/// current plane's own color setup, which is shown and saved.
/// </summary>
public class PaintDecalList : MonoBehaviour
{
	public ColorButton buttonPrefab;
	public int columns = 8;
	public float spacing = 1.2f;
	public string decalTextureName = "decal";
	public int decalsCount = 10;

	public static PaintDecalList instance;
	static int currentID = -1;

	public void Awake()
	{
		instance = this;
	}

	public void OnDisable()
	{
		currentID = -1;
	}

	public static int GetCurrentID()
	{
		return currentID;
	}

	public static void SetID(int id)
	{
		currentID = id;
		if (instance != null)
			instance.Fill();
	}

	void Fill()
	{
		foreach (ColorButton b in GetComponentsInChildren<ColorButton>(true))
			Destroy(b.gameObject);

		if (currentID < (int)eColorSetup.decalFront) {
			Color[] list = currentID < 3 ? ColorsList.GetListA() : ColorsList.GetListB();
			for (int i = 0; i < list.Length; i++) {
				ColorButton b = AddButton(i);
				b.SetPaintColor(list[i]);
				// The extra colors (colorsB) need the color editor.
				b.Locked(i >= ColorsList.instance.colors.Length && Premium.GetColorEditorLevel() < 1);
			}
		} else {
			for (int i = 0; i < decalsCount; i++) {
				ColorButton b = AddButton(i);
				b.SetTextureName(decalTextureName);
				b.SetDecal(i);
				b.Locked(false);
			}
		}
	}

	ColorButton AddButton(int i)
	{
		ColorButton b = Instantiate(buttonPrefab);
		b.transform.parent = transform;
		b.transform.localPosition = new Vector3((i % columns) * spacing, -(i / columns) * spacing, 0);
		return b;
	}

	PlaneColorSetup GetPlaneSetup()
	{
		PlayerPlane p = PlayerPlanes.playerPlane;
		if (p.colorSetup == null) {
			PlaneColorSetup s = AirplaneMaterialManager.GetSetupByID(p.colorID);
			p.colorSetup = s != null ? s.Copy() : new PlaneColorSetup();
		}
		return p.colorSetup;
	}

	public void PaintColor(Color c)
	{
		GetPlaneSetup().colors[currentID] = c;
		Apply();
	}

	public void SetDecal(int d)
	{
		GetPlaneSetup().decals[currentID - (int)eColorSetup.decalFront] = d;
		Apply();
	}

	void Apply()
	{
		PlayerPlanes.currentPlane.SendMessage("SetColorSetup", PlayerPlanes.playerPlane.colorSetup);
		Player.Save();
	}
}
