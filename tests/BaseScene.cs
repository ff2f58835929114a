/*
 * Builds the base scene's object graph in memory and keeps the pieces that tests inspect. Each
 * component goes onto an object made by Inactive. Its fields are filled first and only then is the
 * object activated, so whatever runs on activation already finds its references and children. What
 * the scene picks can depend on player state such as the chosen nation, so tests set that state
 * first and then construct a BaseScene. The static helpers build named children, text meshes,
 * renderers and inactive objects. Answer presses the message box's buttons by sending Click.
 */
using System.Linq;
using UnityEngine;

// The base scene as the game holds it: camera, colour setup, mission generator with a country,
// location prefabs, the menu with its buttons, the message box and the fade.
public class BaseScene
{
	public BaseMenu menu;
	public BaseCamera cam;
	public MessageBox box;
	public ColorSetup colors;
	public GameObject boosters, utils, promo;

	public BaseScene()
	{
		Rewired.ReInput.players = new Rewired.PlayerHelper();
		new GameObject("MUI_Input").AddComponent<MUI_Input>();
		Fade fade = Inactive("Fade").AddComponent<Fade>();
		// The renderer is added while Fade is still inactive, so it already exists when Fade
		// becomes active.
		fade.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
		fade.gameObject.SetActive(true);

		colors = Inactive("ColorSetup").AddComponent<ColorSetup>();
		// Light colour i is (i/10, 0, 0), so every entry is distinct and a test can tell which
		// index is applied. The overview is expected to use 1, the hangar 0, an open message box
		// 8, and the base after the box closes 4.
		colors.lightColors = Enumerable.Range(0, 9).Select(i => new Color(i / 10f, 0, 0)).ToArray();
		// Fog colours use only the green channel, so none of them equals a light colour.
		colors.fogColors = Enumerable.Range(0, 9).Select(i => new Color(0, i / 10f, 0)).ToArray();
		colors.gameObject.SetActive(true);

		cam = Inactive("BaseCamera").AddComponent<BaseCamera>();
		// Tests read this child's local z as the zoom distance. They expect Inside to be active in
		// the hangar and Outside in the overview.
		cam.cam = Child("Camera", cam.gameObject).transform;
		cam.inside = Child("Inside", cam.gameObject);
		cam.outside = Child("Outside", cam.gameObject);
		cam.gameObject.SetActive(true);

		MissionGenerator gen = Inactive("MissionGenerator").AddComponent<MissionGenerator>();
		// The only country sits on the generator's own object; the country-name test expects
		// France to give five towns.
		Country france = gen.gameObject.AddComponent<Country>();
		france.countryName = "France";
		france.countryID = 3;
		france.nations = new[] { eNation.us, eNation.en };
		gen.countries = new[] { france };
		gen.gameObject.SetActive(true);

		BaseLocation loc = Inactive("BaseLocation").AddComponent<BaseLocation>();
		// Index i is cast to eNation for the name, so each prefab is named after a nation and the
		// nation test can read back Forestrus and Locationrus(Clone).
		loc.locationPrefab = Enumerable.Range(0, 5).Select(i => new GameObject("Location" + (eNation)i)).ToArray();
		loc.forestPrefab = Enumerable.Range(0, 5).Select(i => new GameObject("Forest" + (eNation)i)).ToArray();
		loc.gameObject.SetActive(true);

		box = Inactive("MessageBox").AddComponent<MessageBox>();
		box.tm = Label("Text", box.gameObject);
		box.bkg = Child("Bkg", box.gameObject).transform;
		box.anchorL = Child("AnchorL", box.gameObject).transform;
		// Placed at x 10; the message box test expects its text area's W to come out as 10.
		box.anchorL.position = new Vector3(10, 0, 0);
		// Seven portraits and five buttons. Buttons 0 and 3 close the box, 1 and 2 carry
		// IAP_click_close_Yes, and 4 buys gold100 for 100 gold; Answer relies on this layout.
		box.portraits = Enumerable.Range(0, 7).Select(i => Child("Portrait" + i, box.gameObject)).ToArray();
		box.buttons = Enumerable.Range(0, 5).Select(i => Child("Button" + i, box.gameObject)).ToArray();
		foreach (int i in new[] { 0, 3 })
		{
			MUI_click_ShowHideObjects close = box.buttons[i].AddComponent<MUI_click_ShowHideObjects>();
			close.objectToHide = new[] { box.gameObject };
			close.objectToShow = new GameObject[0];
		}
		box.buttons[1].AddComponent<IAP_click_close_Yes>();
		box.buttons[2].AddComponent<IAP_click_close_Yes>();
		IAP_click_Purchase gold = box.buttons[4].AddComponent<IAP_click_Purchase>();
		gold.productId = "gold100";
		gold.gold = 100;
		box.gameObject.SetActive(true);

		menu = Inactive("BaseMenu").AddComponent<BaseMenu>();
		// The overview position is at z 100 and the hangar position at x 50, where the camera
		// holder is expected after each view.
		menu.basePos = new[] { Child("PosOverview", menu.gameObject).transform, Child("PosHangar", menu.gameObject).transform };
		menu.basePos[0].position = new Vector3(0, 0, 100);
		menu.basePos[1].position = new Vector3(50, 0, 0);
		menu.outside = Child("Outside", menu.gameObject).transform;
		menu.missionGenerator = gen;
		boosters = Child("Boosters", menu.gameObject);
		utils = Child("Utils", menu.gameObject);
		// The menu holds boosters and utils only inside these arrays, so they are also kept as
		// fields for the hide-counter test.
		menu.hideBoostersButtons = new[] { boosters };
		menu.hideUtilsButtons = new[] { utils };
		menu.windowHangar = Child("WindowHangar", menu.gameObject);
		menu.windowPlaneUpgrade = Child("WindowUpgrade", menu.gameObject);
		menu.windowHangar.SetActive(false);
		menu.windowPlaneUpgrade.SetActive(false);
		promo = Child("Promo", menu.gameObject);
		// The promo button starts hidden; the promo test expects it to show only while a promotion
		// is active and not yet opened.
		promo.SetActive(false);
		menu.buttonPremiumStorePromo = promo;
		menu.menuButtonsSelector1 = Child("Selector1", menu.gameObject);
		menu.menuButtonsSelector2 = Child("Selector2", menu.gameObject);
		menu.menuButtonsSelector1.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
		menu.menuButtonsSelector2.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
		menu.allWIndowsHide = Child("AllWindows", menu.gameObject).AddComponent<MUI_click_ShowHideObjects>();
		menu.allWIndowsHide.objectToHide = new[] { menu.windowHangar, menu.windowPlaneUpgrade };
		menu.controllerWindowInterior = Child("Interior", menu.gameObject).AddComponent<ControllerSelectionWindow>();
		menu.controllerButtonPrevWnd = Selectable("Prev", menu.gameObject);
		menu.controllerButtonNextWnd = Selectable("Next", menu.gameObject);
		menu.controllerButtonSettings = Selectable("Settings", menu.gameObject);
		menu.gameObject.SetActive(true);
	}

	// A base window (hangar, bank, boosters...) as it opens.
	public static BaseWindow Window(string name)
	{
		BaseWindow w = Inactive(name).AddComponent<BaseWindow>();
		w.gameObject.SetActive(true);
		return w;
	}

	// The box's Yes, or No (or Close) button pressed.
	public void Answer(bool yes)
	{
		// Yes is always button 2. No presses button 3 when it is active, as in a question box, and
		// otherwise button 0, the plain close button. For ShowYesNo the active buttons are 2 and
		// 3, so No presses 3; for Show only 0 is active.
		box.buttons[yes ? 2 : box.buttons[3].activeSelf ? 3 : 0].SendMessage("Click");
	}

	public static GameObject Child(string name, GameObject parent)
	{
		GameObject g = new GameObject(name);
		// Assigning parent keeps the world pose, so a new child stays at the world origin whatever
		// the parent's position.
		g.transform.parent = parent.transform;
		return g;
	}

	public static TextMesh Text(string name, GameObject parent)
	{
		return Child(name, parent).AddComponent<TextMesh>();
	}

	// A text of the menus: it fits itself to its area when told TextChanged.
	public static TextMesh Label(string name, GameObject parent)
	{
		TextMesh t = Text(name, parent);
		// Label adds a MeshRenderer and MUI_setup_TextArea next to the TextMesh; Text alone adds
		// neither.
		t.gameObject.AddComponent<MeshRenderer>();
		t.gameObject.AddComponent<MUI_setup_TextArea>();
		return t;
	}

	public static MeshRenderer Rend(string name, GameObject parent)
	{
		MeshRenderer r = Child(name, parent).AddComponent<MeshRenderer>();
		r.sharedMaterial = new Material((Shader)null);
		return r;
	}

	public static GameObject Inactive(string name)
	{
		GameObject g = new GameObject(name);
		g.SetActive(false);
		return g;
	}

	static ControllerSelectable Selectable(string name, GameObject parent)
	{
		GameObject g = Child(name, parent);
		// The child is deactivated before ControllerSelectable is added, so the menu's controller
		// buttons start inactive.
		g.SetActive(false);
		return g.AddComponent<ControllerSelectable>();
	}
}
