/*
 * Tests the hangar paint features: choosing a nation colour scheme, colouring plane prefabs,
 * painting single colour and decal slots from the paint window, that window's controller
 * shortcuts, and hiding decal slots a plane body blocks. Hangar builds the material manager and
 * PlayerPlanes and returns the current plane's renderer. PaintWindow wires a ColorsList with its
 * type picks, shortcut buttons and a PaintDecalList. Results are read from materials, from
 * PlayerPlanes.playerPlane, or after Player.Load to prove what was saved.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static BaseScene;
using static GameScene;
using A = ControllerInput.eAction;

public class PaintTests : GameTest
{
	static readonly Color red = Color.red, green = Color.green, blue = Color.blue;

	// The hangar: the material manager with its setups (ids 10 and 120) and the hangar plane.
	static Renderer Hangar()
	{
		AirplaneMaterialManager m = Make<AirplaneMaterialManager>();
		m.baseMaterial = new Material((Shader)null) { name = "plane" };
		// Two setups with distinct ids let a test tell which one a plane received, by comparing
		// against AirplaneMaterialManager.Generate.
		m.setups = new[] { Setup(10, 0.1f), Setup(120, 0.5f) };
		GameObject g = Inactive("PlayerPlanes");
		PlayerPlanes p = g.AddComponent<PlayerPlanes>();
		p.planePos = g.transform;
		// All five plane slots share one prefab. The inactive parent lets planePos and
		// planePrefabs be set before PlayerPlanes spawns the current plane.
		p.planePrefabs = Enumerable.Repeat(PlanePrefab().gameObject, 5).ToArray();
		g.SetActive(true);
		return PlayerPlanes.currentPlane.GetComponentInChildren<Renderer>();
	}

	static PlaneColorSetup Setup(int id, float v)
	{
		// In each setup's six colours, red is v and green is the slot index over ten; for example,
		// slot 2 of setup 10 is (0.1, 0.2, 0, 1). Both decal slots start as 1 and 2.
		return new PlaneColorSetup { id = id, colors = Enumerable.Range(0, 6).Select(i => new Color(v, i / 10f, 0, 1)).ToArray(), decals = new[] { 1, 2 } };
	}

	static ChangeMaterial PlanePrefab()
	{
		ChangeMaterial c = new GameObject("Plane").AddComponent<ChangeMaterial>();
		c.gameObject.AddComponent<PlaneBody>();
		c.renderers = new Renderer[] { Rend("Body", c.gameObject) };
		return c;
	}

	[Fact]
	public void ColorSchemeButtonPaintsARandomColorOfTheNationsAreaAndSaves()
	{
		Player.SetNation((int)eNation.en);
		// A custom setup on the first plane, which the scheme button is expected to clear.
		Player.planes[0].colorSetup = Setup(5, 0.9f);
		Renderer r = Hangar();
		ColorSchemeButton b = Make<ColorSchemeButton>();
		b.type = 2;
		b.SendMessage("Click");
		// With the English nation and type 2 the plane gets setup 120. Assert.Same also requires
		// Generate to return the very material instance the renderer holds.
		Assert.Same(AirplaneMaterialManager.Generate(120), r.sharedMaterial);
		// Reloading proves the choice was saved: the id is stored and the custom setup dropped.
		Player.Load();
		Assert.Equal(120, Player.planes[0].colorID);
		Assert.Null(Player.planes[0].colorSetup);
	}

	[Fact]
	public void ChangeMaterialTakesTheNationColorUnlessAnIdCameFirst()
	{
		Hangar();
		// With area type 1 the expected ids are 210 for the Russian nation and 110 for
		// eNation.num. The prefab given id 10 before its first frame keeps it.
		MissionGenerator.areaType = 1;
		ChangeMaterial rus = PlanePrefab(), none = PlanePrefab(), byId = PlanePrefab();
		rus.nation = eNation.rus;
		none.nation = eNation.num;
		byId.SetColorID(10);
		Engine.Frame();
		Assert.Equal(new[] { 210, 110, 10 }.Select(AirplaneMaterialManager.Generate), new[] { rus, none, byId }.Select(x => x.renderers[0].sharedMaterial));
	}

	// The paint window: the type picks window (slot picks with swatches, window shortcuts), and the
	// colors window holding the paint list and its color buttons.
	static ColorsList PaintWindow()
	{
		GameObject g = Inactive("ColorsList");
		ColorsList l = g.AddComponent<ColorsList>();
		l.colors = new[] { red, green };
		l.colorsB = new[] { blue };
		GameObject t = Child("TypePicks", g), c = Child("Colors", g);
		l.controllerWindowTypePicks = t.AddComponent<ControllerSelectionWindow>();
		l.controllerWindowColorsList = c.AddComponent<ControllerSelectionWindow>();
		// Both selector fields share one object.
		l.buttonsSelector1 = l.buttonsSelector2 = Rend("Selector", g).gameObject;
		l.controllerButtonPrevWnd = Button("Prev", t, A.UI_Action_Prev);
		l.controllerButtonNextWnd = Button("Next", t, A.UI_Action_Next);
		l.controllerButtonBack = Button("Back", t, A.UI_Action_Cancel);
		// Only two slot types are built: one colour slot and the front decal slot.
		foreach (eColorSetup type in new[] { eColorSetup.color2, eColorSetup.decalFront }) {
			ColorTypePick p = Child(type.ToString(), t).AddComponent<ColorTypePick>();
			p.type = type;
			p.color = Rend("Swatch", p.gameObject);
			p.gameObject.AddComponent<BoxCollider>();
		}
		ColorButton b = new GameObject("ColorButton").AddComponent<ColorButton>();
		b.colorR = Rend("Color", b.gameObject);
		b.decalR = Rend("Decal", b.gameObject);
		b.planeR = Rend("Plane", b.gameObject);
		b.planeBkg = Rend("PlaneBkg", b.gameObject).gameObject;
		b.padlock = Child("Padlock", b.gameObject);
		Child("PaintList", c).AddComponent<PaintDecalList>().buttonPrefab = b;
		g.SetActive(true);
		return l;
	}

	static ColorTypePick Pick(eColorSetup type)
	{
		// Single throws unless exactly one pick has the type, so this also checks that PaintWindow
		// built each type once.
		return Object.FindObjectsOfType<ColorTypePick>().Single(p => p.type == type);
	}

	static ColorButton[] Buttons()
	{
		// Top row first, then left to right, which is reading order.
		return PaintDecalList.instance.GetComponentsInChildren<ColorButton>().OrderBy(b => -b.transform.localPosition.y).ThenBy(b => b.transform.localPosition.x).ToArray();
	}

	[Fact]
	public void PaintingASlotPaintsThePlaneShowsTheSwatchAndSaves()
	{
		Player.planes[0].colorID = 10;
		Renderer plane = Hangar();
		PaintWindow();
		ColorTypePick pick = Pick(eColorSetup.color2);
		// The swatch shows slot 2 of setup 10, (0.1, 0.2, 0, 1).
		Assert.Equal(new Color(0.1f, 0.2f, 0, 1), pick.color.material.color);

		// The slot's list is both color lists; the second one's colors are padlocked.
		pick.SendMessage("Click");
		Engine.Frame();
		ColorButton[] b = Buttons();
		Assert.Equal(new[] { red, green, blue }, b.Select(x => x.colorR.material.color));
		Assert.Equal(new[] { false, false, true }, b.Select(x => x.padlock.activeSelf));
		b[1].SendMessage("Click");
		// Clicking the padlocked blue button leaves slot 2 green, and slot 1 keeps its setup
		// colour.
		b[2].SendMessage("Click");
		Assert.Equal(green, PlayerPlanes.playerPlane.colorSetup.colors[2]);
		Assert.Equal(new Color(0.1f, 0.1f, 0, 1), PlayerPlanes.playerPlane.colorSetup.colors[1]);
		// The plane's material carries the slot colour in its _Color2 property.
		Assert.Equal(green, plane.sharedMaterial.GetColor("_Color2"));
		Assert.Equal(green, pick.color.material.color);

		// A decal slot lists decals; a pick sets the plane's decal.
		Pick(eColorSetup.decalFront).SendMessage("Click");
		Engine.Frame();
		b = Buttons();
		// A decal slot lists one button per decal.
		Assert.Equal(PaintDecalList.instance.decalsCount, b.Length);
		Assert.NotNull(b[3].decalR.material.mainTexture);
		// The fourth button sets the front decal to 3, and the second decal stays 2.
		b[3].SendMessage("Click");
		Player.Load();
		Assert.Equal(green, Player.planes[0].colorSetup.colors[2]);
		Assert.Equal(new[] { 3, 2 }, Player.planes[0].colorSetup.decals);
		Assert.Empty(Errors());
	}

	[Fact]
	public void ControllerShortcutsClickTheirButtonsAndOkRepicksTheSelectedSlot()
	{
		Rewired.Joystick pad = Pad();
		Hangar();
		ColorsList l = PaintWindow();
		Engine.Run(6);
		l.controllerWindowTypePicks.SelectObject(Pick(eColorSetup.color2).gameObject);
		// Each shortcut action is pressed once. Prev, Next and Cancel should each click their
		// button once, and OK re-picks the selected colour slot, making the list's current id 2.
		Press(pad, "UI_Action_Prev", "UI_Action_Next", "UI_Action_Cancel", "UI_Action_OK");
		Assert.Equal(new[] { 1, 1, 1 }, new[] { l.controllerButtonPrevWnd, l.controllerButtonNextWnd, l.controllerButtonBack }.Select(ClicksOf));
		Assert.Equal(2, PaintDecalList.GetCurrentID());
		Assert.Empty(Errors());
	}

	[Fact]
	public void DecalSlotsThePlanesBodyBlocksAreHidden()
	{
		Hangar();
		// The body blocks the front decal, so only the slot marked front should hide.
		PlayerPlanes.planeBody.blockFrontDecal = true;
		foreach (bool front in new[] { true, false }) {
			GameObject g = Inactive("Decal");
			Renderer r = g.AddComponent<MeshRenderer>();
			MeshCollider c = g.AddComponent<MeshCollider>();
			g.AddComponent<BlockFrontDecal>().front = front;
			g.GetComponent<BlockFrontDecal>().side = !front;
			g.SetActive(true);
			// Renderer and collider switch together: both on for the side slot, both off for the
			// front one.
			Assert.Equal(!front, r.enabled && c.enabled);
			Assert.Equal(!front, r.enabled || c.enabled);
		}
	}
}
