/*
 * Tests the game's controller layer: pad axes and buttons, vibration, and menu input passing
 * between pad and mouse. It also covers translated action and key names, the controls setup
 * screen, and the glyphs and clicks of ControllerSelectable buttons inside
 * ControllerSelectionWindow windows. StartInput creates the input object and runs three frames so
 * it is set up before use. UICamera gives the glyphs an orthographic view they must fit inside,
 * and tests read clicks and pad state through the Pad, Button, Press and ClicksOf helpers.
 */
using System.Linq;
using System.Reflection;
using Rewired;
using Rewired.UI.ControlMapper;
using UnityEngine;
using Xunit;
using static BaseScene;
using static GameScene;
using A = ControllerInput.eAction;
using L = ControllerSelectable.eIconLocation;

public class ControllerTests : GameTest
{
	static void StartInput()
	{
		// The three frames let the input object finish starting up before a test reads it.
		ControllerInput.ForceCreate();
		Engine.Run(3);
	}

	// The UI camera the glyphs must stay inside: 10 units high, centred on the origin.
	static void UICamera()
	{
		Camera c = new GameObject("UICamera").AddComponent<Camera>();
		c.orthographic = true;
		c.transform.position = new Vector3(0, 0, -10);
		// MUI_Input is given this camera.
		c.gameObject.AddComponent<MUI_Input>().cam = c;
	}

	[Fact]
	public void ControllerInputComesUpFromItsPrefabReadsThePadVibratesAndTakesTheMenus()
	{
		UICamera();
		Rewired.Joystick pad = Pad();
		// Asking for input before any frame brings the controller input up, as the check after
		// three frames shows.
		Assert.False(ControllerInput.GetAim());
		Engine.Run(3);
		Assert.True(ControllerInput.IsCreated() && ControllerInput.HaveUIInputFromJoystick());

		pad.SetAxis("FlyHorizontal", 0.5f);
		pad.SetAxis("FlyVertical", -0.25f);
		pad.SetButton("Aim", true);
		pad.SetButton("SwitchGunBomb", true);
		Assert.Equal(new Vector2(0.5f, -0.25f), ControllerInput.GetFlyVector());
		Assert.True(ControllerInput.GetAim() && ControllerInput.GetSwitchGunBomb());
		// After a frame Aim, still held, reads true but SwitchGunBomb does not, so that action
		// counts only on the frame it is pressed.
		Engine.Frame();
		Assert.True(ControllerInput.GetAim() && !ControllerInput.GetSwitchGunBomb());

		ControllerInput.OnPlaneDropBomb();
		ControllerInput.OnPlaneHit();
		// The drop and the hit together leave motor 0 at 0.8 and motor 1 at 1.
		Assert.Equal(new[] { 0.8f, 1f }, new[] { pad.GetVibration(0), pad.GetVibration(1) });
		Engine.Run(30);
		// With the vibration option stored as 0, a later hit leaves motor 0 at 0.
		PlayerPrefs.SetInt("MUI_" + eCheck.vibration, 0);
		ControllerInput.OnPlaneHit();
		Assert.Equal(0f, pad.GetVibration(0));

		// A click gives the menus to the mouse; the pad's next menu input takes them back.
		Input.mouseButtons[0] = true;
		Engine.Run(2);
		Assert.False(ControllerInput.HaveUIInputFromJoystick());
		pad.SetButton("UI_Action_OK", true);
		Assert.True(ControllerInput.GetUIActionOK());
		Engine.Frame();
		Assert.True(ControllerInput.HaveUIInputFromJoystick());
		Assert.Empty(Errors());
	}

	// Rewired keeps these texts in private fields.
	static FieldInfo Private(object o, string field)
	{
		// Finds only the non-public instance fields declared on the object's own runtime type, and
		// gives null when there is none.
		return o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance);
	}

	[Fact]
	public void StartupTranslatesTheActionNamesAndTheSetupScreenFromAFreshCopy()
	{
		InputAction a = ReInput.mapping.GetAction("FlyHorizontal");
		// Values are set before start-up. Afterwards the mapper holds a separate language with its
		// own cancel text while the original keeps the set value, and the action names become
		// "Turn" and "Turn right".
		Private(a, "_positiveDescriptiveName").SetValue(a, "Right");
		ControllerInput.ForceCreate();
		ControlMapper mapper = Object.FindObjectsOfType<ControlMapper>().Single();
		LanguageData original = mapper.language;
		Private(original, "_cancel").SetValue(original, "Back");
		Engine.Run(3);
		Assert.Equal(new object[] { "Cancel", "Back" }, new[] { mapper.language, original }.Select(l => Private(l, "_cancel").GetValue(l)));
		string[] names = { "_descriptiveName", "_positiveDescriptiveName", "_negativeDescriptiveName" };
		Assert.Equal(new object[] { "Turn", "Turn right", "" }, names.Select(n => Private(a, n).GetValue(a)));
	}

	[Fact]
	public void ClosingTheControlsSetupRunsTheCallbackOnce()
	{
		StartInput();
		ControlMapper mapper = Object.FindObjectsOfType<ControlMapper>().Single();
		int closed = 0;
		Assert.True(ControllerInput.OpenControlsSetup(() => closed++));
		mapper.Close(true);
		Assert.Equal(1, closed);
		// Opening the mapper directly and closing it again does not call the callback, so it runs
		// for the first close only.
		mapper.Open();
		mapper.Close(true);
		Assert.Equal(1, closed);
	}

	static string Shown()
	{
		Font font;
		string text;
		// Gives the Aim control's text, with " glyph" added when a font comes with it, or null
		// when nothing is bound.
		return ControllerInput.GetActionControlText(A.Aim, out font, out text) ? text + (font != null ? " glyph" : "") : null;
	}

	[Fact]
	public void TheShownControlIsThePadsGlyphElseTheMouseElseTheKeyboardsTranslatedKey()
	{
		ControllerHelper c = ReInput.players.GetPlayer(0).controllers;
		StartInput();
		Assert.Null(Shown());
		c.Keyboard.map.Add("Aim", ControllerElementType.Button, "Left Control+Z");
		Assert.Equal("L Ctrl+Z", Shown());
		c.Mouse.map.Add("Aim", ControllerElementType.Button, "Right Mouse Button");
		Assert.Equal("Right Mouse Button", Shown());
		// Without a mouse, the keyboard binding is shown again; once a pad is connected its glyph
		// wins over both.
		c.hasMouse = false;
		Assert.Equal("L Ctrl+Z", Shown());
		Pad(2, "Aim", "Left Trigger", "Aim", "Right Trigger");
		Assert.Equal("LT glyph", Shown());
	}

	[Fact]
	public void KeyNamesAreTranslatedPartByPart()
	{
		string[] names = { "Left Control++", "+", "Left Shift + Escape", "Right Alt+F1", "" };
		// Names are split at '+', but a trailing or lone '+' is kept as a key, and spaces around
		// '+' stay: "Left Shift + Escape" becomes "L Shift + Esc".
		Assert.Equal(new[] { "L Ctrl++", "+", "L Shift + Esc", "R Alt+F1", "" }, names.Select(ControllerInput.TranslateControlKeyName));
	}

	// The base screen as the base scene holds it: the menu-buttons window (window shortcuts and a
	// menu button) and the interior window, opened after it.
	static BaseMenu Base()
	{
		// Made before the menu so that MissionGenerator.instance exists when it is assigned below.
		Make<MissionGenerator>();
		GameObject l = Inactive("BaseLocation");
		l.AddComponent<BaseLocation>().locationPrefab = Enumerable.Range(0, 5).Select(i => Child("Location", l)).ToArray();
		l.SetActive(true);
		GameObject c = Inactive("BaseCamera");
		BaseCamera cam = c.AddComponent<BaseCamera>();
		cam.cam = c.transform;
		cam.inside = cam.outside = c;
		c.SetActive(true);

		GameObject g = Inactive("BaseMenu");
		BaseMenu m = g.AddComponent<BaseMenu>();
		m.missionGenerator = MissionGenerator.instance;
		m.basePos = new[] { g.transform, g.transform };
		m.outside = g.transform;
		m.hideBoostersButtons = m.hideUtilsButtons = new GameObject[0];
		// One inactive child serves as both the hangar window and the upgrade window.
		m.windowHangar = m.windowPlaneUpgrade = Child("Hangar", g);
		m.windowHangar.SetActive(false);
		m.menuButtonsSelector1 = m.menuButtonsSelector2 = Rend("Selector", g).gameObject;
		m.allWIndowsHide = g.AddComponent<MUI_click_ShowHideObjects>();
		GameObject w = Child("MenuButtons", g);
		m.controllerWindowMenuButtons = w.AddComponent<ControllerSelectionWindow>();
		m.controllerButtonPrevWnd = Button("Prev", w, A.UI_Action_Prev, new Vector3(-5, 0, 0));
		m.controllerButtonNextWnd = Button("Next", w, A.UI_Action_Next, new Vector3(5, 0, 0));
		m.controllerButtonSettings = Button("Settings", w, A.UI_Action_Context2, new Vector3(0, 3, 0));
		// The Planes button has no action; as the first selection, it is the one the OK press
		// clicks.
		m.controllerWindowMenuButtons.defaultFirstSelected = Button("Planes", w, A.none).gameObject;
		m.controllerWindowInterior = Child("Interior", g).AddComponent<ControllerSelectionWindow>();
		g.SetActive(true);
		return m;
	}

	[Fact]
	public void BaseMenuShortcutsClickTheirButtonsOnceWhileTheMenuButtonsAreNotFocused()
	{
		UICamera();
		Rewired.Joystick pad = Pad();
		BaseMenu m = Base();
		Engine.Run(6);
		Press(pad, "UI_Action_Prev", "UI_Action_Next", "UI_Action_Context2", "UI_Action_OK");
		Component[] b = { m.controllerButtonPrevWnd, m.controllerButtonNextWnd, m.controllerButtonSettings, m.controllerWindowMenuButtons.GetSelectedObject().transform };
		// Each shortcut clicks its own button once, and OK clicks the selected Planes button.
		Assert.Equal(new[] { 1, 1, 1, 1 }, b.Select(ClicksOf));
		Assert.Empty(Errors());
	}

	[Fact]
	public void SelectableClicksOnItsActionOnceAFrameWhileItsWindowHasFocusAndShowsItsGlyph()
	{
		UICamera();
		Rewired.Joystick pad = Pad(2, "UI_Action_Context1", "X");
		GameObject wnd = new GameObject("Window");
		wnd.AddComponent<ControllerSelectionWindow>();
		ControllerSelectable a = Button("A", wnd, A.UI_Action_Context1), b = Button("B", wnd, A.UI_Action_Context1, Vector3.down * 2);
		Engine.Run(6);
		GameObject icon = a.GetIconSubobject();
		Assert.Equal("X", icon.GetComponentInChildren<TextMesh>().text);
		Assert.Same(a.transform, icon.transform.parent);
		// The glyph sits 0.65 up and to the left of button A and 0.2 toward the camera.
		Assert.Equal(new Vector3(-0.65f, 0.65f, -0.2f), icon.transform.position);
		Press(pad, "UI_Action_Context1");
		// Both buttons share the action, yet one press clicks only one of them.
		Assert.Equal(1, ClicksOf(a) + ClicksOf(b));

		// Another window opened on top takes the focus.
		new GameObject("Popup").AddComponent<ControllerSelectionWindow>();
		// The newer window holds the focus, so the press no longer reaches either button.
		Press(pad, "UI_Action_Context1");
		Assert.Equal(1, ClicksOf(a) + ClicksOf(b));

		// The mouse takes the menus: the glyph goes.
		Input.mouseButtons[0] = true;
		Engine.Run(3);
		Assert.Null(a.GetIconSubobject());
		Assert.Empty(Errors());
	}

	// Confirm and cancel held together on a yes/no popup: the first button takes the frame's click
	// and the other's press is over by the next frame.
	[Fact]
	public void YesAndNoHeldTogetherClickOnlyOneOfThemOnce()
	{
		UICamera();
		Rewired.Joystick pad = Pad();
		GameObject wnd = new GameObject("Popup");
		wnd.AddComponent<ControllerSelectionWindow>();
		ControllerSelectable yes = Button("Yes", wnd, A.UI_Action_OK), no = Button("No", wnd, A.UI_Action_Cancel, Vector3.right * 3);
		Engine.Run(6);
		pad.SetButton("UI_Action_OK", true);
		pad.SetButton("UI_Action_Cancel", true);
		Engine.Run(4);
		Assert.Equal(1, ClicksOf(yes) + ClicksOf(no));
		Assert.Empty(Errors());
	}

	// The screen is about 17.8 by 10 units: a glyph that would spill over an edge moves to the
	// button's other side.
	[Theory]
	[InlineData(-8.5f, 0f, L.TopLeft, 1, 1)]
	[InlineData(8.5f, 0f, L.Right, -1, 0)]
	[InlineData(0f, -4.5f, L.Bottom, 0, 1)]
	[InlineData(0f, 4.5f, L.Top, 0, -1)]
	[InlineData(0f, 4.5f, L.TopRight, 1, -1)]
	public void GlyphsStayOnScreen(float x, float y, L at, int sideX, int sideY)
	{
		UICamera();
		Pad(2, "UI_Action_OK", "A");
		StartInput();
		// The button sits at (x, y). For example, at x -8.5 a top-left glyph would cross the left
		// edge, so it moves to the right side and stays above: signs 1, 1.
		ControllerSelectable b = Button("B", new GameObject("Window"), A.none, new Vector3(x, y, 0));
		GameObject icon = ControllerSelectable.CreateActionIcon(b.gameObject, A.UI_Action_OK, at, null);
		Vector3 d = icon.transform.position - b.transform.position;
		// Rounding to three decimals lets a near-zero offset count as 0.
		Assert.Equal(new[] { sideX, sideY }, new[] { d.x, d.y }.Select(v => System.Math.Sign(System.Math.Round(v, 3))));
		Bounds g = icon.GetComponentInChildren<Renderer>().bounds;
		Assert.True(g.min.x > -8.9f && g.max.x < 8.9f && g.min.y > -5 && g.max.y < 5);
	}
}
