/*
 * Exercises small mission-scene behaviours through the test engine: barrel fire angles and growth,
 * the fake missile's approach, the crosshair's lock-on message, children detaching from their
 * parent, the accelerometer readout and the AI pilots' layer masks. Most tests build objects
 * inactive so fields can be set before the components wake. They then step frames with Engine.Run
 * or Engine.Frame and check the resulting state.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static BaseScene;
using static GameScene;

public class MissionVisualsTests : GameTest
{
	public MissionVisualsTests()
	{
		// BarrelFireRotator.index is static and shared by every barrel, so without this reset the
		// expected angles would depend on how many barrels earlier tests made.
		BarrelFireRotator.index = 0;
	}

	static BarrelFireRotator Barrel(int fires)
	{
		// The object stays inactive until the fire children and the rotator exist, so the rotator
		// sees all its fires when it wakes.
		GameObject g = Inactive("BarrelFire");
		for (int i = 0; i < fires; i++)
			Child("Fire" + i, g);
		BarrelFireRotator b = g.AddComponent<BarrelFireRotator>();
		g.SetActive(true);
		return b;
	}

	static float[] Angles(BarrelFireRotator b)
	{
		// Rounds each child's z rotation to whole degrees, in child order, so comparisons don't
		// fail on float noise.
		return b.transform.Cast<Transform>().Select(t => Mathf.Round(t.localEulerAngles.z)).ToArray();
	}

	[Fact]
	public void BarrelFiresTakeTheNextAnglesAndGrow()
	{
		BarrelFireRotator a = Barrel(3);
		Assert.Equal(new float[] { 0, 127, 66 }, Angles(a));
		Engine.Run(60);
		Vector3 v = a.transform.GetChild(2).localScale;
		Assert.Equal(new[] { 5.4f, 10.8f }, new[] { v.x, v.z }.Select(x => Mathf.Round(x * 100) / 100));
		// A second barrel continues through the shared table instead of starting from its first
		// entry.
		Assert.Equal(new float[] { 85, 44, 72 }, Angles(Barrel(3)));

		// Near the end of the table the angles start over.
		BarrelFireRotator.index = 15;
		// Reactivating makes the rotator take angles again; from index 15 the test expects them to
		// wrap to the table's start, and the first fire's scale to be reset.
		a.gameObject.SetActive(false);
		a.gameObject.SetActive(true);
		Assert.Equal(new float[] { 0, 127, 66 }, Angles(a));
		Assert.Equal(new Vector3(0.6f, 0.6f, 1.2f), a.transform.GetChild(0).localScale);
	}

	[Fact]
	public void FakeMissileFliesInFromAheadAndHidesNearThePlane()
	{
		GameObject g = Child("FakeMissile", new GameObject("Gun"));
		g.SetActive(false);
		Renderer r = g.AddComponent<MeshRenderer>();
		g.AddComponent<FakeMissile>();
		g.SetActive(true);
		Assert.Equal(new Vector3(0, 0, 140), g.transform.localPosition);
		Engine.Run(8);
		Assert.True(r.enabled);
		// It is still visible after eight frames and hides its renderer on the ninth.
		Engine.Frame();
		Assert.False(r.enabled);
		g.SetActive(false);
		// Reactivation restores both the renderer and the starting distance.
		g.SetActive(true);
		Assert.True(r.enabled && g.transform.localPosition.z == 140);
	}

	[Fact]
	public void CrosshairPointsAtTheAimedEnemyAndSaysSoOncePerTarget()
	{
		Rewired.Joystick pad = Pad();
		GameObject w = Inactive("Message");
		Message msg = w.AddComponent<Message>();
		msg.window = Child("Window", w);
		msg.text = Text("Text", msg.window);
		w.SetActive(true);
		Make<PlaneCamera>();
		GameObject player = new GameObject("Player", typeof(PlaneBody), typeof(Hull), typeof(PlaneSteering));
		GameObject enemy = new GameObject("Enemy", typeof(PlaneBody), typeof(Hull));
		enemy.transform.position = new Vector3(0, 100, 300);
		enemy.GetComponent<PlaneBody>().planeName = "Mitsubishi A6M Zero";
		enemy.GetComponent<Hull>().party = eParty.enemy;
		GameObject c = new GameObject("Crosshair", typeof(MeshRenderer), typeof(CrosshairAim));
		Renderer r = c.GetComponent<Renderer>();
		Engine.Run(3);
		Assert.False(r.enabled);

		pad.SetButton("Aim", true);
		Engine.Frame();
		// The expected text shows the plane name without its first word.
		Assert.True(r.enabled && msg.text.text == "Target locked\nA6M Zero");
		// The crosshair is placed 50 units along the direction from the world origin to the enemy.
		Assert.True((c.transform.position - new Vector3(0, 100, 300).normalized * 50).magnitude < 0.001f);
		// Closing the window and running more frames checks that the lock message isn't repeated
		// while the same target stays aimed.
		msg.window.SetActive(false);
		Engine.Run(3);
		Assert.False(msg.window.activeSelf);

		pad.SetButton("Aim", false);
		Engine.Frame();
		Assert.False(r.enabled);
		// Releasing and pressing aim again reopens the message, so releasing resets the
		// once-per-target check.
		pad.SetButton("Aim", true);
		Engine.Frame();
		Assert.True(msg.window.activeSelf);
		Assert.Empty(Errors());
	}

	[Fact]
	public void DetachOnStartLeavesItsParentAndGoesAfterItsTime()
	{
		GameObject plane = new GameObject("Plane");
		DetachOnStart smoke = Child("Smoke", plane).AddComponent<DetachOnStart>();
		smoke.destroyTime = 0.5f;
		DetachOnStart wreck = Child("Wreck", plane).AddComponent<DetachOnStart>();
		Engine.Frame();
		Assert.True(smoke.transform.parent == null && wreck.transform.parent == null);
		Engine.Run(30);
		// The smoke, with a half-second destroyTime, is gone after 30 frames, while the wreck
		// keeps its default time and remains.
		Assert.True(smoke == null && wreck != null);
	}

	[Fact]
	public void DisplayAccelerationShowsTheAccelerometer()
	{
		TextMesh t = Make<TextMesh>();
		t.gameObject.AddComponent<DisplayAcceleration>();
		Input.acceleration = new Vector3(0.5f, -1, 0.25f);
		Engine.Frame();
		// Each axis goes on its own line, in x, y, z order.
		Assert.Equal("0.5\n-1\n0.25", t.text);
	}

	[Fact]
	public void LayerMasksComeFromTheProjectsGroundAndHullLayers()
	{
		Make<InitiateLayerMasks>();
		Assert.NotEqual(0, AIPilot.groundLayerMask);
		Assert.NotEqual(0, AIPilot.hullLayerMask);
		Assert.NotEqual(AIPilot.groundLayerMask, AIPilot.hullLayerMask);
		// The combined mask must equal the bitwise OR of the ground and hull masks.
		Assert.Equal(AIPilot.groundLayerMask | AIPilot.hullLayerMask, AIPilot.hullGroundLayerMask);
	}
}
