/*
 * Drives the base-scene components through the stub engine and checks what they leave behind: the
 * active scene name, which objects are active or destroyed, shader globals, player save data and
 * logged errors. Each test builds its objects, often through BaseScene and often filling fields
 * while they are inactive. It then advances time with Engine.Frame, Engine.Run or Engine.RunUntil
 * before asserting. The constructor reloads the player and switches Mission.on off, and Make and
 * Errors come from the EngineTest base. Static state such as MissionGenerator.country and the
 * Shader globals is read directly, so assertions depend on how many frames have run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static BaseScene;

public class BaseTests : EngineTest
{
	public BaseTests()
	{
		// xUnit builds a new BaseTests for each test, so every test starts with the player loaded
		// and Mission.on off.
		Player.Load();
		Mission.on = false;
	}

	/// <summary>
	/// The stub SceneManager only records LoadScene and swaps the scene when the pending load is
	/// processed, so this name changes only after a frame has run.
	/// </summary>
	static string Scene()
	{
		return SceneManager.GetActiveScene().name;
	}

	[Fact]
	public void BaseLoaderSendsNewPlayersToNationChoiceAndOthersToTheBaseAfterAnAd()
	{
		// With finishedMissions at its loaded value, the loader is expected to go to chooseNation
		// without an AdsManager message. After finishedMissions is set to 2, a second loader goes
		// to base and logs one.
		Make<BaseLoader>();
		Engine.Run(3);
		Assert.Equal("chooseNation", Scene());
		Assert.DoesNotContain(Debug.messages, m => m.Value.Contains("AdsManager"));

		Player.finishedMissions = 2;
		Make<BaseLoader>();
		Engine.Run(3);
		Assert.Equal("base", Scene());
		Assert.Contains(Debug.messages, m => m.Value.Contains("AdsManager"));
	}

	// The radio line (EN, RU, DE) adds a second 1.5 s wait before the start button.
	[Theory]
	[InlineData(eNation.ger, "t_IntroGER", 3f)]
	[InlineData(eNation.jap, "t_IntroJAP", 1.5f)]
	public void FirstMissionIntroThenStartButtonThenMission(eNation nation, string key, float wait)
	{
		Player.SetNation((int)nation);
		GameObject g = Inactive("Loader");
		Country c = g.AddComponent<Country>();
		c.nations = new[] { nation };
		g.AddComponent<MissionGenerator>().countries = new[] { c };
		BaseLoaderFromMenu loader = g.AddComponent<BaseLoaderFromMenu>();
		loader.tm = new[] { Text("Intro", g), Text("Shadow", g) };
		loader.startButton = Child("Start", g);
		g.SetActive(true);
		// (int)(wait * 60) - 3 stops three frames short of the wait at the default 1/60 s step:
		// 177 frames for 3 s, 87 for 1.5 s. The 8 frames after it pass that mark, reaching 185 and
		// 95, so the start button must appear between the two checks.
		Engine.Run((int)(wait * 60) - 3);
		Assert.Equal(Trl.Get(key), loader.tm[1].text);
		Assert.True(loader.tm[0].gameObject.activeSelf);
		Assert.False(loader.startButton.activeSelf);
		Engine.Run(8);
		Assert.True(loader.startButton.activeSelf);
		// The loader's own Country, the only one listing this nation, is expected to become
		// MissionGenerator.country.
		Assert.Same(c, MissionGenerator.country);
		Assert.Empty(Errors());

		// One frame lets the pending scene load run, after which the active scene is mission.
		loader.SendMessage("StartNow");
		Engine.Frame();
		Assert.Equal("mission", Scene());
	}

	[Fact]
	public void NationChoiceKeepsOnlyThatNationsObjectsAndPrefabs()
	{
		InitNationOnClick button = Inactive("Russia").AddComponent<InitNationOnClick>();
		button.nation = eNation.rus;
		button.gameObject.SetActive(true);
		button.SendMessage("Click");
		Assert.Equal((int)eNation.rus, Player.GetNation());

		// Five guards: DeleteIfNotNation for us and for rus, then DeleteIfNotNations for {en,
		// rus}, {ger} and an empty list. With rus chosen, only the rus guard and {en, rus} are
		// expected to survive, so an empty list counts as no match. Destroyed objects compare
		// equal to null, and the survivors lose their guard component, as the Null checks confirm.
		GameObject[] objects = new[] { eNation.us, eNation.rus }.Select(n =>
		{
			DeleteIfNotNation d = Inactive("Only" + n).AddComponent<DeleteIfNotNation>();
			d.nation = n;
			return d.gameObject;
		}).Concat(new[] { new[] { eNation.en, eNation.rus }, new[] { eNation.ger }, new eNation[0] }.Select(ns =>
		{
			DeleteIfNotNations d = Inactive("Some").AddComponent<DeleteIfNotNations>();
			d.nations = ns;
			return d.gameObject;
		})).ToArray();
		foreach (GameObject o in objects)
			o.SetActive(true);
		// The scene is built after the nation is set, so BaseLocation is expected to pick the rus
		// prefabs: Forestrus, and a clone of Locationrus under the menu's Outside.
		new BaseScene();
		Engine.Run(6);
		Assert.Equal(new[] { false, true, true, false, false }, objects.Select(o => o != null));
		Assert.Null(objects[1].GetComponent<DeleteIfNotNation>());
		Assert.Null(objects[2].GetComponent<DeleteIfNotNations>());
		Assert.Equal("Forestrus", BaseLocation.GetForestPrefab().name);
		Assert.Equal("Locationrus(Clone)", BaseMenu.instance.outside.GetChild(0).name);
	}

	[Fact]
	public void OverviewAndHangarSetCameraZoomLimitsAndColours()
	{
		BaseScene s = new BaseScene();
		// zoomMax is set to 5 first, so the check after Overview shows that Overview itself sets
		// the limits to 200 and 70.
		BaseCamera.zoomMax = 5;
		s.menu.Overview();
		// 300 frames are 5 s at 1/60 s, time for the camera to reach its overview pose. The
		// overview light is lightColors[1], which is (0.1, 0, 0) in BaseScene.
		Engine.Run(300);
		Assert.Equal(s.colors.lightColors[1], Shader.GetGlobalColor("_LightColor"));
		Assert.Equal(MissionGenerator.townHue[0], Shader.GetGlobalColor("_HueColor"));
		Assert.Equal((200, 70), (BaseCamera.zoomMax, BaseCamera.zoomMin));
		// A precision of 0 compares after rounding to whole units, so -149.6 would still pass for
		// the expected overview distance of -150.
		Assert.Equal(-150, s.cam.cam.localPosition.z, 0);
		Assert.Equal(100, s.cam.transform.position.z, 0);
		Assert.True(s.cam.outside.activeSelf);

		s.menu.Hangar();
		Engine.Run(300);
		Assert.True(BaseMenu.hangarView);
		Assert.Equal(s.colors.lightColors[0], Shader.GetGlobalColor("_LightColor"));
		// In the hangar the hue is expected as white with zero alpha, and the light as
		// lightColors[0], which is black.
		Assert.Equal(new Color(1, 1, 1, 0), Shader.GetGlobalColor("_HueColor"));
		Assert.Equal(-10, s.cam.cam.localPosition.z, 0);
		Assert.Equal(50, s.cam.transform.position.x, 0);
		Assert.True(s.cam.inside.activeSelf);
		Assert.False(s.cam.outside.activeSelf);
		Assert.Empty(Errors());
	}

	[Fact]
	public void BaseCameraDragsZoomsClampsAndIsLockedByAWindow()
	{
		BaseScene s = new BaseScene();
		Engine.Run(300);
		float yaw = s.cam.transform.eulerAngles.y;
		// Pressing the button for one frame before moving sets where the drag starts. Moving to x
		// 30 is expected to turn yaw by 10 degrees with pitch still 0, and dragging down to y -300
		// is expected to leave pitch at 25 degrees.
		Input.mouseButtons[0] = true;
		Engine.Frame();
		Input.mousePosition = new Vector3(30, 300, 0);
		Engine.Frame();
		Assert.Equal(yaw + 10, s.cam.transform.eulerAngles.y, 1);
		Assert.Equal(0, s.cam.transform.eulerAngles.x, 1);
		Input.mousePosition = new Vector3(30, -300, 0);
		Engine.Frame();
		Assert.Equal(25, s.cam.transform.eulerAngles.x, 1);
		Input.mouseButtons[0] = false;

		// One notch up is expected to bring the camera child to -120 in one frame, and to -70, the
		// zoomMin, after ten more. With the Bank window open, scrolling down for 10 frames leaves
		// it at -70. Once the window closes, 20 frames carry it out to -200, the zoomMax.
		Input.mouseScrollDelta = new Vector2(0, 1);
		Engine.Frame();
		Assert.Equal(-120, s.cam.cam.localPosition.z, 0);
		Engine.Run(10);
		Assert.Equal(-70, s.cam.cam.localPosition.z, 0);
		BaseWindow w = Window("Bank");
		Input.mouseScrollDelta = new Vector2(0, -1);
		Engine.Run(10);
		Assert.Equal(-70, s.cam.cam.localPosition.z, 0);
		w.gameObject.SetActive(false);
		Engine.Run(20);
		Assert.Equal(-200, s.cam.cam.localPosition.z, 0);
	}

	[Fact]
	public void HideCountersNestAndTheOpenWindowsAreCounted()
	{
		BaseScene s = new BaseScene();
		Engine.Run(5);
		BaseWindow a = Window("A");
		BaseWindow b = Inactive("B").AddComponent<BaseWindow>();
		b.hideUtilsButtons = false;
		b.gameObject.SetActive(true);
		Assert.False(s.boosters.activeSelf);
		Assert.False(s.utils.activeSelf);
		a.gameObject.SetActive(false);
		Assert.False(s.boosters.activeSelf);
		Assert.True(s.utils.activeSelf);
		Assert.True(BaseMenu.IsOpenedAnyBaseWindow());
		b.gameObject.SetActive(false);
		Assert.True(s.boosters.activeSelf);
		Assert.False(BaseMenu.IsOpenedAnyBaseWindow());
		Assert.Empty(Errors());

		BaseMenu.DecreaseHideBoostersButtons();
		BaseMenu.DecreaseOpenedBaseWindows();
		Assert.Equal(new[] { "wrong counter" }, Errors());
		Assert.True(s.boosters.activeSelf);
	}

	// Runs the whole promo story in one test: the dismissal lasts the session.
	[Fact]
	public void PremiumPromoShowsOnlyWithAnActivePromotionUntilOpened()
	{
		// The first scene runs without testActivePromotion and expects the promo hidden. The
		// second, with the flag set, shows the promo until OnOpenedPremiumStore. The third, with
		// the flag still set, is expected to keep it hidden.
		new BaseScene();
		Engine.Run(6);
		Assert.False(BaseMenu.instance.buttonPremiumStorePromo.activeSelf);

		IAPManager.testActivePromotion = true;
		BaseScene s = new BaseScene();
		Engine.Run(6);
		Assert.True(s.promo.activeSelf);
		s.menu.OnOpenedPremiumStore();
		Assert.False(s.promo.activeSelf);
		s = new BaseScene();
		Engine.Run(6);
		Assert.False(s.promo.activeSelf);
	}

	[Fact]
	public void DeleteSaveNeedsTwoYesAndKeepsTheOtherNations()
	{
		// Two saves, en with 5 finished missions and us with 7, so the end can show that only the
		// current nation's save, us, is wiped.
		Player.SetNation((int)eNation.en);
		Player.finishedMissions = 5;
		Player.Save();
		Player.SetNation((int)eNation.us);
		Player.finishedMissions = 7;
		Player.Save();
		BaseScene s = new BaseScene();
		Engine.Run(6);

		// Round one answers No at the first prompt and round two answers Yes then No. Neither may
		// delete anything, so after 200 frames the scene is not menu and us still has 7 missions.
		foreach (bool[] answers in new[] { new[] { false }, new[] { true, false } })
		{
			s.menu.SendMessage("OnDeleteSave");
			foreach (bool yes in answers)
			{
				// A bounded wait of up to 120 frames for the box to open; asserting the result
				// makes a missing prompt fail here rather than later.
				Assert.True(Engine.RunUntil(MessageBox.IsOpen, 120));
				s.Answer(yes);
			}
			Engine.Run(200);
			Assert.NotEqual("menu", Scene());
			Assert.Equal(7, Player.finishedMissions);
		}

		s.menu.SendMessage("OnDeleteSave");
		Engine.Frame();
		// The box text is the message followed by two newlines, as the message box test also
		// checks for every kind.
		Assert.Equal(Trl.Get("tDeleteCurrentNationSaveWarningInfo1_noIAP") + "\n\n", s.box.tm.text);
		s.Answer(true);
		// After the first Yes the box is expected closed by frame 55 and the second warning up by
		// frame 65, so the two prompts are separate openings.
		Engine.Run(55);
		Assert.False(MessageBox.IsOpen());
		Engine.Run(10);
		Assert.Equal(Trl.Get("tDeleteCurrentNationSaveWarningInfo2") + "\n\n", s.box.tm.text);
		s.Answer(true);
		Assert.True(Engine.RunUntil(() => Scene() == "menu", 120));
		// Deleting resets the current nation, us, to 0 both in memory and after a reload, while
		// switching to en still finds its 5.
		Assert.Equal(0, Player.finishedMissions);
		Player.Load();
		Assert.Equal(0, Player.finishedMissions);
		Player.SetNation((int)eNation.en);
		Assert.Equal(5, Player.finishedMissions);
	}

	[Fact]
	public void BaseVehicleSpawnsTheNationsVehicleOnceAsAFriendWithFactoryAndTrack()
	{
		Player.SetNation((int)eNation.rus);
		Track track = Make<Track>();
		track.points = new[] { Child("Point", track.gameObject).transform };
		track.points[0].position = new Vector3(0, 0, 100);
		BaseVehicle v = Inactive("Vehicle").AddComponent<BaseVehicle>();
		v.gameObject.AddComponent<MeshRenderer>();
		v.type = eqType.tank;
		v.addFactory = true;
		v.track = track;
		// The holder's scale of 3 is expected to be back at one once the vehicle spawns, and the
		// holder's own renderer is expected to be disabled.
		v.transform.localScale = new Vector3(3, 3, 3);
		v.gameObject.SetActive(true);
		// Deactivating and reactivating after 5 frames, then running 10 more, checks that enabling
		// again does not spawn a second vehicle: exactly one child must remain.
		Engine.Run(5);
		v.gameObject.SetActive(false);
		v.gameObject.SetActive(true);
		Engine.Run(10);

		Assert.Equal(1, v.transform.childCount);
		Transform tank = v.transform.GetChild(0);
		Assert.Equal("tank(Clone)", tank.name);
		Hull hull = tank.GetComponent<Hull>();
		// The spawned tank is expected to be a friend and not an objective. It should carry a
		// Factory because addFactory was set, follow the given track, and end at positive z, the
		// side of the point at z 100.
		Assert.Equal((eParty.friend, false), (hull.party, hull.objective));
		Assert.NotNull(tank.GetComponent<Factory>());
		Assert.Same(track, tank.GetComponent<TrackVehicle>().track);
		Assert.True(tank.position.z > 0);
		Assert.False(v.GetComponent<Renderer>().enabled);
		Assert.Equal(Vector3.one, v.transform.localScale);
		Assert.Empty(Errors());
	}

	[Fact]
	public void MessageBoxKindsShowTheirPortraitAndButtonsYesIsReadBackAndClosingRestoresColours()
	{
		Player.SetNation((int)eNation.ger);
		BaseScene s = new BaseScene();
		Engine.Run(6);
		// Each kind is listed with the portrait it must show and whether it asks a question. A
		// plain message is expected to show only button 0, which closes it; a question shows Yes
		// (2) and No (3). While the box is open the light is lightColors[8]. Closing returns it to
		// lightColors[4] here and, later in the hangar, to lightColors[0], the view's own light.
		var kinds = new (Action<string> show, int portrait, bool question)[] {
			(MessageBox.Show, 5, false), (MessageBox.ShowYesNo, 5, true), (MessageBox.ShowNurse, 0, false),
			(MessageBox.ShowMechanic, 1, false), (MessageBox.ShowMechanicYesNo, 1, true), (MessageBox.ShowGoldInApp, 5, false) };
		foreach (var k in kinds)
		{
			k.show("Hello");
			Assert.Equal("Hello\n\n", s.box.tm.text);
			Assert.Equal(Enumerable.Range(0, 7).Select(i => i == k.portrait), s.box.portraits.Select(p => p.activeSelf));
			Assert.Equal(new[] { !k.question, false, k.question, k.question, false }, s.box.buttons.Select(b => b.activeSelf));
			Assert.Equal(s.colors.lightColors[8], Shader.GetGlobalColor("_LightColor"));
			s.Answer(k.question);
			Assert.False(MessageBox.IsOpen());
			// MessageBox.yes reads back the answer: true after Yes, false after No or close.
			Assert.Equal(k.question, MessageBox.yes);
			Assert.Equal(s.colors.lightColors[4], Shader.GetGlobalColor("_LightColor"));
		}
		// W is expected to be 10, the x given to BaseScene's AnchorL.
		Assert.Equal(10, s.box.tm.GetComponent<MUI_setup_TextArea>().W);

		s.menu.Hangar();
		MessageBox.ShowYesNo("Sure?");
		Assert.False(MessageBox.yes);
		s.Answer(false);
		Assert.False(MessageBox.yes);
		Assert.Equal(s.colors.lightColors[0], Shader.GetGlobalColor("_LightColor"));
		Assert.Empty(Errors());
	}

	[Fact]
	public void CountryNamesAreRandomEntriesOfTheTranslatedListSplitOnTheIdeographicCommaWhereSet()
	{
		Country c = Make<Country>();
		c.countryName = "Atlantis";
		// A country with no town list is expected to give an empty name.
		Assert.Equal("", c.GetTownName());
		c.countryName = "France";
		// Fifty random draws must cover all five French towns; the chance that one is missed is
		// about 5 × 0.8^50, roughly 7 in 100,000.
		string[] towns = Enumerable.Range(0, 50).Select(i => c.GetTownName()).Distinct().OrderBy(t => t).ToArray();
		Assert.Equal(new[] { "Brest", "Caen", "Calais", "Lille", "Rouen" }, towns);

		// A list as a Chinese translation holds it: the ideographic comma splits it only where set.
		var texts = (Dictionary<string, string>)typeof(Trl).GetField("texts", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		// The list mixes an ideographic comma and an ASCII comma. By default only the ASCII comma
		// splits it, giving 北京、上海 and 广州. With lineBreakCH only the ideographic comma splits it,
		// giving 北京 and 上海,广州. Sorting by length and reversing puts the longer entry first. Thirty
		// draws miss one of two entries with a chance of about 2 × 0.5^30.
		texts["tTowns_China"] = "北京、上海,广州";
		c.countryName = "China";
		try
		{
			Assert.Equal(new[] { "北京、上海", "广州" }, Enumerable.Range(0, 30).Select(i => c.GetTownName()).Distinct().OrderBy(t => t.Length).Reverse());
			MUI_data.lineBreakCH = true;
			Assert.Equal(new[] { "上海,广州", "北京" }, Enumerable.Range(0, 30).Select(i => c.GetTownName()).Distinct().OrderBy(t => t.Length).Reverse());
			c.countryName = "France";
			// With the flag on, France's list is still expected to give its five towns.
			Assert.Equal(5, Enumerable.Range(0, 50).Select(i => c.GetTownName()).Distinct().Count());
		}
		finally
		{
			MUI_data.lineBreakCH = false;
			texts.Remove("tTowns_China");
		}
	}

	[Fact]
	public void SettingAndTutorialObjectsHintsQualityAndButtonAlphaFollowTheirSettings()
	{
		// Three DeleteWhenCheck objects: one for vibration and two for graphics, with notChecked
		// false and true. After one frame only the second is expected to remain.
		GameObject[] checks = new[] { (eCheck.vibration, false), (eCheck.graphics, false), (eCheck.graphics, true) }.Select(c =>
		{
			DeleteWhenCheck d = Make<DeleteWhenCheck>();
			(d.check, d.notChecked) = c;
			return d.gameObject;
		}).ToArray();
		// The step is set one below pilots, so the object for start is expected to stay and the
		// one for pilots to be removed.
		Tutorial.step = (int)eTutorial.pilots - 1;
		GameObject[] steps = new[] { eTutorial.start, eTutorial.pilots }.Select(t =>
		{
			GameObject g = Inactive("Tutorial" + t);
			g.AddComponent<HideWhentutorialBelow>().step = t;
			g.SetActive(true);
			return g;
		}).ToArray();
		Engine.Frame();
		Assert.Equal(new[] { false, true, false }, checks.Select(g => g != null));
		Assert.Equal(new[] { true, false }, steps.Select(g => g != null));

		// Each hint is activated through its parent. The one with changeOnEnable false is expected
		// to keep Fade.text, and the other to replace it with a text that starts with "Hint: ".
		Fade.text = "Old hint";
		TextMesh[] hints = new[] { false, true }.Select(change =>
		{
			TextMesh t = Label("Hint", Inactive("Hints"));
			t.gameObject.AddComponent<HintText>().changeOnEnable = change;
			t.transform.parent.gameObject.SetActive(true);
			return t;
		}).ToArray();
		Assert.Equal("Old hint", hints[0].text);
		Assert.StartsWith("Hint: ", hints[1].text);

		GraphicQuality.forest = new GameObject("Forest");
		Make<GraphicQuality>();
		Make<ButtonsAlpha>();
		MUI_data.SetFloat(eSlider.buttonAlpha, 0.4f);
		Engine.Run(17);
		// After 17 frames the expected state is LOD 300, mul 1 and the forest shown. Setting
		// MUI_graphics to 1 gives 200, 0.8 and a hidden forest within one frame, and setting it
		// back to 0 restores the first state.
		Assert.Equal((300, 1f, true), (Shader.globalMaximumLOD, L_O_D.mul, GraphicQuality.forest.activeSelf));
		PlayerPrefs.SetInt("MUI_" + eCheck.graphics, 1);
		Engine.Frame();
		Assert.Equal((200, 0.8f, false), (Shader.globalMaximumLOD, L_O_D.mul, GraphicQuality.forest.activeSelf));
		PlayerPrefs.SetInt("MUI_" + eCheck.graphics, 0);
		Engine.Frame();
		Assert.Equal((300, 1f, true), (Shader.globalMaximumLOD, L_O_D.mul, GraphicQuality.forest.activeSelf));
		// The button alpha is not applied at once: _buttonAlpha is expected to be 0 after 19
		// frames and 0.4 after 79.
		Assert.Equal(0, Shader.GetGlobalFloat("_buttonAlpha"));
		Engine.Run(60);
		Assert.Equal(0.4f, Shader.GetGlobalFloat("_buttonAlpha"));
		Assert.Empty(Errors());
	}
}
