/*
 * Tests the bomber's bomb bay as a mission drives it. Each test builds planes with Plane, which
 * points the shared fields bay, torpedoBay and rocketBay at the last plane built. It then picks a
 * loadout by index, runs engine frames and reads the result from the bay's counts and from the
 * slot child counts that Filled returns. With a mission present, Player.finishedMissions decides
 * whether the loadout carries anything. The player's plane reports a drop on the radio, while
 * another party's plane drops silently.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static BaseScene;
using static GameScene;

public class BombBayTests : GameTest
{
	/// <summary>
	/// Set by Plane and overwritten by each later call, so after two planes are built the tests
	/// drive the second one.
	/// </summary>
	BombBay bay;
	TorpedoBay torpedoBay;
	RocketBay rocketBay;

	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test; tests that need a
	/// mission create one themselves.
	/// </summary>
	public BombBayTests()
	{
		Mission.on = false;
	}

	// A bomber as a mission holds it: hull, body, bomb bay with five slots and its loadouts (medium
	// bombs, torpedoes, small bombs with rockets), torpedo bay with two slots, rocket bay.
	BombBay Plane(eParty party, bool player)
	{
		// Built inactive so that all components and fields are set before the object wakes at
		// SetActive(true).
		GameObject g = Inactive("Bomber");
		g.AddComponent<Hull>().party = party;
		g.AddComponent<PlaneBody>().speed = 50;
		bay = g.AddComponent<BombBay>();
		// Five empty slots. Loaded bombs appear as their children, which Filled counts.
		bay.slots = Enumerable.Range(0, 5).Select(i => Child("Slot" + i, g).transform).ToArray();
		bay.loadout = new[] {
			new Loadout { bombType = eMissile.bombMed, bombs = 3, hookObject = Child("Hook0", g) },
			new Loadout { bombType = eMissile.torpedo, bombs = 2, hookObject = Child("Hook1", g) },
			new Loadout { bombType = eMissile.bombSmall, bombs = 1, rockets = 4 } };
		torpedoBay = g.AddComponent<TorpedoBay>();
		torpedoBay.slots = new[] { Child("T0", g).transform, Child("T1", g).transform };
		rocketBay = g.AddComponent<RocketBay>();
		if (player)
			g.AddComponent<PlaneSteering>();
		g.SetActive(true);
		return bay;
	}

	/// <summary>
	/// Child count per slot; for example {0,1,1,1,0} means three bombs held in slots 1 to 3.
	/// </summary>
	static int[] Filled(Transform[] slots)
	{
		return slots.Select(s => s.childCount).ToArray();
	}

	[Fact]
	public void PlayersPlaneDropsItsLoadoutOneAtATimeAndReportsIt()
	{
		Make<Mission>();
		// At least one finished mission is needed; the last test shows that with none the loadout
		// carries nothing.
		Player.finishedMissions = 1;
		Plane(eParty.friend, true).LoadBombs(0);
		Engine.Run(3);
		// Loadout 0 holds three medium bombs, shown in the three middle slots.
		Assert.Equal(new[] { 0, 1, 1, 1, 0 }, Filled(bay.slots));

		float t0 = Time.time;
		// The first drop succeeds at once and sends one missile at the plane's speed of 50, while
		// a second drop straight after is refused.
		Assert.True(bay.DropBomb());
		Missile m = Object.FindObjectsOfType<Missile>().Single();
		Assert.Equal((new Vector3(0, 0, 50), eParty.friend, bay.gameObject), (m.velocity, m.party, m.owner));
		AudioSource radio = GameObject.Find("Radio").GetComponent<AudioSource>();
		Assert.True(radio.isPlaying && radio.clip.name == "bombDropped");
		Assert.False(bay.DropBomb());
		Engine.Frame();
		Assert.Equal(2, bay.slots.Sum(s => s.childCount));

		bool dropped = false;
		// DropBomb is called every frame until one succeeds; the gap from the first drop falls
		// between 1 and 1.02 seconds, so drops come about a second apart.
		Engine.RunUntil(() => dropped = dropped || bay.DropBomb());
		Assert.InRange(Time.time - t0, 1f, 1.02f);
		// 61 frames outlast that spacing, so the third and last bomb drops, and the bay is left
		// empty and asking for a reload.
		Engine.Run(61);
		Assert.True(bay.DropBomb() && !bay.HasBombs() && bay.NeedReload());
		Engine.Frame();
		Assert.Equal(new[] { 0, 0, 0, 0, 0 }, Filled(bay.slots));

		bay.Reload();
		Engine.Frame();
		Assert.False(bay.NeedReload());
		Assert.Equal(new[] { 0, 1, 1, 1, 0 }, Filled(bay.slots));
		Assert.Empty(Errors());
	}

	[Fact]
	public void LoadoutsGoToTheirBaysAndOtherPlanesDropSilently()
	{
		// Before any loadout the bay shows its own bombs, and Reload keeps them.
		Plane(eParty.friend, true);
		// Built last, so bay and the other fields now refer to the enemy plane; the first plane
		// stays in the scene.
		Plane(eParty.enemy, false);
		Engine.Run(3);
		bay.Reload();
		Assert.Equal(new[] { 0, 1, 1, 1, 1 }, Filled(bay.slots));
		Assert.Equal(5, bay.bombs);

		// Loadout 2 gives its four rockets to the rocket bay and sets small bombs; its one bomb
		// shows in slot 0.
		bay.LoadBombs(2);
		Engine.Frame();
		Assert.Equal((4, eMissile.bombSmall), (rocketBay.rockets, bay.bombType));
		Assert.Equal(new[] { 1, 0, 0, 0, 0 }, Filled(bay.slots));

		// Another plane's bomb takes its party, and the radio stays silent.
		Assert.True(bay.DropBomb());
		Assert.Equal(eParty.enemy, Object.FindObjectsOfType<Missile>().Single().party);
		// Find may give null when no radio exists; either way no clip has been set.
		Assert.Null(GameObject.Find("Radio")?.GetComponent<AudioSource>().clip);

		// The torpedo loadout fills both torpedo slots, swaps which hook object is active and
		// clears the rockets; the bomb bay is then left with nothing to drop.
		bay.LoadBombs(1);
		Engine.Frame();
		Assert.True(!bay.loadout[0].hookObject.activeSelf && bay.loadout[1].hookObject.activeSelf);
		Assert.Equal((2, 0), (torpedoBay.torpedos, rocketBay.rockets));
		Assert.Equal(new[] { 1, 1 }, Filled(torpedoBay.slots));
		Assert.False(bay.HasBombs() || bay.HasMaxBombs() || bay.NeedReload());
		Assert.Equal(new[] { 0, 0, 0, 0, 0 }, Filled(bay.slots));
		Assert.False(bay.DropBomb());

		bay.LoadBombs(0);
		Engine.Frame();
		Assert.True(bay.loadout[0].hookObject.activeSelf && !bay.loadout[1].hookObject.activeSelf);
		Assert.Equal(new[] { 0, 0 }, Filled(torpedoBay.slots));
		Assert.Equal((0, 3), (torpedoBay.torpedos, bay.bombs));

		// An unknown loadout changes nothing.
		bay.LoadBombs(3);
		bay.LoadBombs(-1);
		Assert.Equal((eMissile.bombMed, 3), (bay.bombType, bay.bombs));
	}

	[Fact]
	public void BeforeTheFirstFinishedMissionAMissionCarriesNoBombs()
	{
		// finishedMissions is not set here, so neither the bombs nor the torpedoes are carried.
		Make<Mission>();
		Plane(eParty.friend, true).LoadBombs(0);
		Assert.False(bay.HasBombs() || bay.NeedReload());
		bay.LoadBombs(1);
		Assert.Equal(0, torpedoBay.torpedos);
		Assert.False(bay.DropBomb());
	}
}
