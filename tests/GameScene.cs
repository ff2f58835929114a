using Rewired;
using UnityEngine;
using static BaseScene;

// Base of the game's tests: a fresh player state and no input devices, as a new run starts.
public abstract class GameTest : EngineTest
{
	protected GameTest()
	{
		Player.Load();
		GameScene.NewInput();
	}

	public override void Dispose()
	{
		base.Dispose();
		GameScene.NewInput();
	}
}

// Scene-building helpers of the pilots, paint, bomb bay, controller and mission tests (plain objects
// come from BaseScene): menu buttons, and the input devices of a fresh run.
public static class GameScene
{
	// A menu button: a label, a collider, a selectable with its action and a Click receiver.
	public static ControllerSelectable Button(string name, GameObject parent, ControllerInput.eAction action, Vector3 pos = default)
	{
		TextMesh t = Text(name, parent);
		t.text = "OK";
		t.anchor = TextAnchor.MiddleCenter;
		t.transform.position = pos;
		t.gameObject.AddComponent<MeshRenderer>();
		t.gameObject.AddComponent<BoxCollider>();
		t.gameObject.AddComponent<Clicks>();
		ControllerSelectable s = t.gameObject.AddComponent<ControllerSelectable>();
		s.action = action;
		return s;
	}

	public static int ClicksOf(Component b)
	{
		return b.GetComponent<Clicks>().count;
	}

	public class Clicks : MonoBehaviour
	{
		public int count;

		void Click()
		{
			count++;
		}
	}

	// No devices and no input seen yet, as a new run starts.
	public static void NewInput()
	{
		ReInput.players = new PlayerHelper();
		ReInput.mapping = new MappingHelper();
		MUI_Input.lastMUIClickTimeUnscaled = 0;
		ControllerSelectable.lastActionClickTime = 0;
	}

	// A gamepad plugged into the game's player, its buttons bound to the given actions.
	public static Rewired.Joystick Pad(int motors = 2, params string[] actionAndElement)
	{
		Rewired.Joystick pad = new Rewired.Joystick(motors);
		for (int i = 0; i < actionAndElement.Length; i += 2)
			pad.map.Add(actionAndElement[i], ControllerElementType.Button, actionAndElement[i + 1]);
		ReInput.players.GetPlayer(0).controllers.AddController(pad, true);
		return pad;
	}

	// Presses each action in turn for two frames.
	public static void Press(Rewired.Joystick pad, params string[] actions)
	{
		foreach (string a in actions) {
			pad.SetButton(a, true);
			Engine.Run(2);
			pad.SetButton(a, false);
		}
	}
}
