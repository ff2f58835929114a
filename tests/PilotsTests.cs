using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static BaseScene;
using static GameScene;

public class PilotsTests : GameTest
{
	MenuPilots menu;
	GameObject hangar, baseWnd, train;

	// The pilots window as the base scene holds it: a list with the hidden button template, the skill
	// info panel, and the windows it goes back to.
	void Build()
	{
		GameObject g = Inactive("MenuPilots");
		GameObject icon = Child("PilotInfo", Child("List", g));
		PilotInfoTag tag = icon.AddComponent<PilotInfoTag>();
		tag.tmB = Text("Button", icon);
		tag.tmSkills = Enumerable.Range(0, 4).Select(i => Text("Skill", icon)).ToArray();
		menu = g.AddComponent<MenuPilots>();
		menu.icon = icon;
		menu.infoSkillsDescr = new[] { Text("Descr", Child("SkillsInfo", g)) };
		menu.infoSkillsDescr[0].transform.parent.gameObject.SetActive(false);
		menu.buttonShowRecruit = new GameObject("ShowRecruits");
		menu.hangarWindow = hangar = new GameObject("Hangar");
		menu.baseWindow = baseWnd = new GameObject("Base");
		menu.trainWindow = train = new GameObject("Train");
		foreach (GameObject w in new[] { hangar, baseWnd, train })
			w.SetActive(false);
	}

	// Pilots with the radioman skill as a tag: in plane 1, wounded 2, in base 3 and 4 (4 is no pilot).
	static void Crew()
	{
		Player.pilots = new List<Pilot> { P(ePilotState.inPlane, 1, 0, 0, 1), P(ePilotState.wounded, 2, 0, 0, 2),
			P(ePilotState.inBase, 1, 0, 0, 3), P(ePilotState.inBase, 0, 1, 0, 4) };
	}

	static Pilot P(ePilotState state, params int[] skills)
	{
		return new Pilot { state = state, skills = skills };
	}

	// The listed buttons in reading order (rows down, left column first).
	PilotInfoTag[] Listed()
	{
		return menu.icon.transform.parent.GetComponentsInChildren<PilotInfoTag>()
			.OrderBy(b => -b.transform.position.y).ThenBy(b => b.transform.position.x).ToArray();
	}

	static string Skills(PilotInfoTag b)
	{
		return string.Concat(b.tmSkills.Select(t => t.text));
	}

	void Open(string mode)
	{
		menu.gameObject.SetActive(true);
		menu.SendMessage(mode);
		Engine.Run(3);
	}

	[Fact]
	public void TrainModeListsPilotsThenRecruitsAndRecruitsAndTrains()
	{
		Tutorial.step = (int)eTutorial.pilots;
		Crew();
		Build();
		Open("Train");
		PilotInfoTag[] b = Listed();
		int recruits = b.Length - 4;
		Assert.InRange(recruits, 4, 6);
		Assert.Equal(new[] { "1003", "0104", "1001", "2002" }, b.Take(4).Select(Skills));
		Assert.Equal(new[] { "Train", "Recruit" }, new[] { b[0].tmB.text, b[4].tmB.text });
		Assert.True(menu.buttonShowRecruit.activeSelf);

		// Recruiting the first recruit: he joins the player, the list loses him.
		string recruit = Skills(b[4]);
		b[4].SendMessage("Click");
		Engine.Run(3);
		Assert.Equal(5, Player.GetPilotsCount());
		Assert.Equal(recruit, string.Concat(Player.GetPilot(4).skills));
		Assert.Equal(b.Length, Listed().Length);
		Assert.Equal(recruits - 1, Listed().Count(x => x.tmB.text == "Recruit"));

		// Training a pilot opens the train window; on return only his button is refreshed.
		PilotInfoTag first = Listed()[0];
		first.SendMessage("Click");
		Engine.Run(1);
		Assert.True(train.activeSelf && !menu.gameObject.activeSelf);
		Player.GetPilot(2).skills[1] = 5;
		train.SetActive(false);
		menu.gameObject.SetActive(true);
		Engine.Run(3);
		Assert.Equal("1503", Skills(first));
		Assert.Same(first, Listed()[0]);
		Assert.Empty(Errors());
	}

	[Fact]
	public void AssignModeListsOnlyTheSeatsSkillInBasePlaneWoundedOrderInTwoColumns()
	{
		Tutorial.step = (int)eTutorial.finished;
		Crew();
		PilotsInPlane.pilotType = ePilotSkill.pilot;
		Build();
		Open("Assign");
		PilotInfoTag[] b = Listed();
		Assert.Equal(new[] { "1003", "1001", "2002" }, b.Select(Skills));
		Assert.Equal(new[] { -3.42f, 3.42f, -3.42f }, b.Select(x => Mathf.Round(x.transform.position.x * 100) / 100));
		Assert.Equal(new[] { 0f, 0f, -3.2f }, b.Select(x => x.transform.position.y));
		Assert.All(b, x => Assert.Equal("Assign", x.tmB.text));
		Assert.False(menu.buttonShowRecruit.activeSelf);
		Assert.Empty(Errors());
	}

	// Assign goes back to the hangar, train to the base; leaving recruits goes back to training.
	[Theory]
	[InlineData("Assign", "Hangar")]
	[InlineData("Train", "Base")]
	[InlineData("Recruit", null)]
	public void GoBack(string mode, string opened)
	{
		Tutorial.step = (int)eTutorial.finished;
		Build();
		Open(mode);
		menu.GoBack();
		Engine.Run(2);
		Assert.Equal(opened == null, menu.gameObject.activeSelf);
		Assert.Equal(new[] { opened == "Hangar", opened == "Base" }, new[] { hangar.activeSelf, baseWnd.activeSelf });
		if (opened == null)
			Assert.Equal("Train", Listed()[0].tmB.text);
	}
}
