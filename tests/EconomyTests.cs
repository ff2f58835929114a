/*
 * Tests the base's economy: buying buildings with silver or gold, building prices, caps and fill
 * bars, the bank's deposits and paid withdrawal, gold bought in the message box, boosters, the
 * briefing choice and its refusals, cash counters, the mechanic's fuel offers and damage reports,
 * the deadlock repair and the daily challenge. Most tests set up a component on an inactive
 * object, fill its fields, then activate it so its enable code runs against the Player state
 * loaded in the constructor. UI actions are sent with SendMessage, and results are read back from
 * text meshes, active flags and Player getters. Most tests end by checking that nothing logged an
 * error.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static BaseScene;

public class EconomyTests : EngineTest
{
	/// <summary>
	/// Runs after the EngineTest constructor has reset the engine and pointed persistentDataPath at
	/// a new folder. Player.Load therefore starts from the fresh state the asserts rely on: 500
	/// silver, 20 gold and 1000 fuel.
	/// </summary>
	public EconomyTests()
	{
		Player.Load();
		Mission.on = false;
	}

	/// <summary>
	/// Builds a building tag for one type, with useGold choosing payment in gold. The asserts right
	/// after each call show that activating it prints the name and price at once.
	/// </summary>
	static BuildingTag Tag(eBuilding type, bool gold = false)
	{
		// The label, price, button and progress fields are set while the object is inactive, so
		// the tag finds them when it is activated at the end.
		BuildingTag t = Inactive("Tag" + type).AddComponent<BuildingTag>();
		t.type = type;
		t.useGold = gold;
		t.tmN = Label("Name", t.gameObject);
		t.tmP = Text("Price", t.gameObject);
		t.btn = Child("Build", t.gameObject);
		t.progress = Rend("Progress", t.gameObject);
		t.gameObject.SetActive(true);
		return t;
	}

	// Placed models of a type, registered as the base scene's BaseStructure objects do.
	static GameObject[] Place(eBuilding type, int n)
	{
		// Models are named after the type plus an index, so three hangars become hangar0, hangar1
		// and hangar2. Each one is activated only after its type is set.
		return Enumerable.Range(0, n).Select(i =>
		{
			BaseStructure b = Inactive(type + "" + i).AddComponent<BaseStructure>();
			b.type = type;
			b.gameObject.SetActive(true);
			return b.gameObject;
		}).ToArray();
	}

	[Fact]
	public void BuildingWithSilverShowsTheNewBuildingAndShortCashIsRefused()
	{
		// The scene supplies s.box, the message box that refusals are shown in.
		BaseScene s = new BaseScene();
		Make<BaseStructures>();
		GameObject[] hangars = Place(eBuilding.hangar, 3);
		// Six frames let BaseStructures show only as many models as the player owns. A fresh
		// player owns one hangar, so only the first of the three stays active.
		Engine.Run(6);
		Assert.Equal(new[] { true, false, false }, hangars.Select(h => h.activeSelf));
		BuildingTag tag = Tag(eBuilding.hangar);
		// With one hangar owned, the next one costs 60.
		Assert.Equal(("1x Hangar", "60"), (tag.tmN.text, tag.tmP.text));

		// Building pays in silver: 500 - 60 = 440. The second model appears, and the next price
		// rises to 70.
		tag.SendMessage("Build");
		Assert.Equal(new[] { true, true, false }, hangars.Select(h => h.activeSelf));
		Assert.Equal(("2x Hangar", "70", 440), (tag.tmN.text, tag.tmP.text, Player.GetSilver()));
		// Reloading shows that the new count was saved and not only held in memory.
		Player.Load();
		Assert.Equal(2, Player.GetBuildingsCount((int)eBuilding.hangar));

		// 440 - 400 leaves 40 silver, which is short of the 70 needed, so the build is refused
		// with a box.
		Player.AddSilver(-400);
		tag.SendMessage("Build");
		Assert.Equal("Not enough silver.\n\n", s.box.tm.text);
		BuildingTag gold = Tag(eBuilding.workshop, true);
		// The silver refusal is answered first. The workshop's gold build is then refused with
		// only the 20 starting gold.
		s.Answer(false);
		gold.SendMessage("Build");
		Assert.True(MessageBox.IsOpen());
		Assert.Equal("Not enough gold.\n\n", s.box.tm.text);
		Assert.True(s.box.buttons[0].activeSelf);
		// The refusals changed nothing: 2 hangars, 1 workshop, 40 silver and 20 gold.
		Assert.Equal((2, 1, 40, 20), (Player.structures[0], Player.structures[1], Player.GetSilver(), Player.GetGold()));
		Assert.Empty(Errors());
	}

	[Fact]
	public void BuildingPriceCapAndProgressRules()
	{
		Make<BaseStructures>();
		Place(eBuilding.baloon, 2);
		Engine.Run(6);
		// Five balloons are stored, but only two balloon models are placed.
		Player.structures = new[] { 3, 2, 1, 1, 5, 1 };
		Player.skills[2] = 2;
		Player.repairsDone = 1;
		// The price depends on more than the hangar count; with this state it comes to 72.
		Assert.Equal(72, Tag(eBuilding.hangar).Price());
		Premium.AddBooster(eBooster.oil_cost, 1);
		// An active oil_cost booster halves it: 72 becomes 36.
		Assert.Equal(36, Tag(eBuilding.hangar).Price());

		BuildingTag b = Tag(eBuilding.baloon);
		// The tag caps the count at the two placed models and writes 2 back into structures[4]. At
		// the cap it hides the build button.
		Assert.Equal(("2/2x Barrage balloon", false, 2), (b.tmN.text, b.btn.activeSelf, Player.structures[4]));
		Player.structures[4] = 1;
		// Once the count is below the cap, Print shows the button again and refreshes the label.
		b.Print();
		Assert.Equal(("1/2x Barrage balloon", true), (b.tmN.text, b.btn.activeSelf));

		// Fill: 1 plane in 3 hangars of 2, 3 pilots in a barrack of 6, 1000 fuel in a tank of 2000,
		// 1 repair in 2 workshops.
		float[] fill = new[] { eBuilding.hangar, eBuilding.barracks, eBuilding.fuelTank, eBuilding.workshop }
			.Select(t => Tag(t).progress.material.GetFloat("_progress")).ToArray();
		// Each fill is use over capacity: 1 / (3 × 2), 3 / 6, 1000 / 2000 and 1 / 2.
		Assert.Equal(new[] { 1 / 6f, 0.5f, 0.5f, 0.5f }, fill);
	}

	[Fact]
	public void BankShowsDepositsAndWithdrawOnlyFromTheMinimumAndAnUnpaidPurchaseChangesNothing()
	{
		// The window is set up inactive. Enabling it reads the bank and prints the description.
		BankWindow w = Inactive("Bank").AddComponent<BankWindow>();
		w.premiumBankDescription = Label("Description", w.gameObject);
		w.infoNotEnoughGold = Child("NotEnoughGold", w.gameObject);
		w.withdrawPurchase = Child("Withdraw", w.gameObject).AddComponent<IAP_click_Purchase>();
		w.withdrawPurchase.bankWithdraw = true;
		w.withdrawPurchase.price = "$0.99";
		w.withdrawPurchase.tmPrice = Text("Price", w.withdrawPurchase.gameObject);
		w.gameObject.SetActive(true);
		Assert.Equal(Trl.Get("tBank_D"), w.premiumBankDescription.text);
		Assert.False(w.withdrawPurchase.gameObject.activeSelf);
		// With no deposits, the window shows only the description, hides the withdraw purchase and
		// shows the not-enough-gold info.
		Assert.True(w.infoNotEnoughGold.activeSelf);

		// Adding 198 gold puts 99 into the bank, half of what was added. The player's gold is not
		// reduced.
		Player.AddGold(198);
		w.gameObject.SetActive(false);
		// Deactivating and reactivating the object reruns its enable code, so the window prints
		// again.
		w.gameObject.SetActive(true);
		Assert.Equal(Trl.Get("tBank_D") + "\nDeposits: 99 gold", w.premiumBankDescription.text);
		Assert.False(w.withdrawPurchase.gameObject.activeSelf);
		// Two more gold bring deposits to 100. Only at that amount does the withdraw purchase
		// appear and the info hide.
		Player.AddGold(2);
		w.gameObject.SetActive(false);
		w.gameObject.SetActive(true);
		Assert.True(w.withdrawPurchase.gameObject.activeSelf);
		Assert.False(w.infoNotEnoughGold.activeSelf);
		Assert.Equal("Buy for $0.99", w.withdrawPurchase.tmPrice.text);

		// testPurchasesPaid is still false, so this click pays nothing. Gold stays at 20 + 198 + 2
		// = 220 and deposits stay at 100.
		w.withdrawPurchase.SendMessage("Click");
		Assert.Equal((220, 100), (Player.GetGold(), Premium.GetBankValue()));
		Assert.Equal(Trl.Get("tBank_D") + "\nDeposits: 100 gold", w.premiumBankDescription.text);

		IAPManager.testPurchasesPaid = true;
		// A paid withdrawal moves the 100 deposited into gold: 220 + 100 = 320. The bank drops to
		// 0, and the description switches to the withdraw text.
		w.withdrawPurchase.SendMessage("Click");
		Assert.Equal((320, 0), (Player.GetGold(), Premium.GetBankValue()));
		Assert.Equal(Trl.Get("tBank_withdraw"), w.premiumBankDescription.text);
		Assert.False(w.infoNotEnoughGold.activeSelf);
		Assert.Empty(Errors());
	}

	// This build has no IAP flag, so the test shows the box's purchase and yes buttons as an IAP build does.
	[Fact]
	public void GoldBoughtInTheMessageBoxClosesItWithYes()
	{
		BaseScene s = new BaseScene();
		Engine.Run(6);
		MessageBox.ShowGoldInApp();
		s.box.buttons[1].SetActive(true);
		s.box.buttons[4].SetActive(true);
		int gold = Player.GetGold();
		// The purchase is not paid, so the box stays open.
		s.box.buttons[4].SendMessage("Click");
		Assert.True(MessageBox.IsOpen());

		IAPManager.testPurchasesPaid = true;
		// Once paid, the same click closes the box with yes set and adds 100 gold.
		s.box.buttons[4].SendMessage("Click");
		Assert.False(MessageBox.IsOpen());
		Assert.True(MessageBox.yes);
		Assert.Equal(gold + 100, Player.GetGold());
		Assert.Empty(Errors());
	}

	[Fact]
	public void BoosterTagShowsTheActiveBoosterAndItsClickFillsTheBoosterWindow()
	{
		BoosterTag tag = Inactive("BoosterTag").AddComponent<BoosterTag>();
		tag.icon = Rend("Icon", tag.gameObject);
		tag.tm = Text("Time", tag.gameObject);
		tag.gameObject.SetActive(true);
		// With no booster active, two frames leave both the icon and the time hidden.
		Engine.Run(2);
		Assert.False(tag.icon.gameObject.activeSelf || tag.tm.gameObject.activeSelf);

		Premium.AddBooster(eBooster.oil_cost, 2);
		// A two-day booster read one frame later has just under 48 hours left, which prints as 1d
		// 23h.
		Engine.Frame();
		Assert.True(tag.icon.gameObject.activeSelf);
		Assert.Equal("1d 23h", tag.tm.text);

		// The click is sent before the booster window exists. The window made afterwards still
		// shows the clicked booster, so the choice is kept where the window reads it when enabled.
		tag.SendMessage("Click");
		BoosterWindow w = Inactive("BoosterWindow").AddComponent<BoosterWindow>();
		w.icon = Rend("Icon", w.gameObject);
		w.tm = Label("Name", w.gameObject);
		w.tmD = Label("Description", w.gameObject);
		w.gameObject.SetActive(true);
		Assert.Equal("Fuel discount", w.tm.text);
		Assert.Equal(Trl.Get("tBooster_0_D") + "\nTime left: 1d 23h", w.tmD.text);
		Assert.NotNull(w.icon.sharedMaterial);
		// The window uses the very material Premium holds for booster 0, not another instance.
		Assert.Same(Premium.GetBoosterMaterial(0), w.icon.sharedMaterial);
		Assert.Empty(Errors());
	}

	// The type choice window and the briefing window it opens next.
	static BriefingChooseWindow Briefing()
	{
		MenuBriefing m = Inactive("MenuBriefing").AddComponent<MenuBriefing>();
		m.windowShow = Child("Show", m.gameObject);
		BriefingChooseWindow c = Inactive("Choose").AddComponent<BriefingChooseWindow>();
		c.nextWindow = m.gameObject;
		c.premiumButton = Child("Premium", c.gameObject);
		c.premiumInfo = Child("PremiumInfo", c.gameObject);
		// Reward slot 0 is left null; the tests read back only slots 1 and 2.
		c.missionTypeRewards = new[] { null, Text("Reward1", c.gameObject), Text("Reward2", c.gameObject) };
		c.textLabelPremium = Text("PremiumLabel", c.gameObject);
		c.testCountryButtons = new[] { Child("TestCountry", c.gameObject) };
		c.testLocationButtons = new GameObject[0];
		return c;
	}

	[Fact]
	public void FirstBriefingPicksCampaignZeroAndShowsTheBriefingThenTheWindowAndMissionCode()
	{
		BaseScene s = new BaseScene();
		Engine.Run(6);
		// With no missions finished, enabling the choice picks campaign 0 at once. It hides
		// itself, opens the briefing and shows a box.
		Player.finishedMissions = 0;
		BriefingChooseWindow c = Briefing();
		c.gameObject.SetActive(true);
		GameObject show = c.nextWindow.GetComponent<MenuBriefing>().windowShow;
		Assert.False(c.gameObject.activeSelf);
		Assert.True(c.nextWindow.activeSelf);
		Assert.True(MessageBox.IsOpen());
		Assert.EndsWith(", France.\n\n", s.box.tm.text);
		Assert.False(show.activeSelf);
		// The briefing's windowShow appears only after the box is answered and one frame has
		// passed.
		s.Answer(false);
		Engine.Frame();
		Assert.True(show.activeSelf);

		TextMesh code = Inactive("MissionCode").AddComponent<TextMesh>();
		code.gameObject.AddComponent<MissionCode>();
		code.gameObject.SetActive(true);
		// The code text embeds the location ID that MissionGenerator holds after the briefing.
		Assert.Equal("N0 FM0 C0 M0 L" + MissionGenerator.locationID + " K3", code.text);
		Assert.Empty(Errors());
	}

	// Campaign -1: the type choice stays open.
	[Fact]
	public void CampaignIsChosenWithoutTheTypeChoiceOnTheFirstThreeAndEverySeventhMission()
	{
		new BaseScene();
		// With 2 finished, campaign 0 mission 2 is picked. At 7 and 14, multiples of seven,
		// campaign 1 gets missions 1 and 2. At 3 and 13 no campaign is picked.
		foreach (var (finished, campaign, mission) in new[] { (2, 0, 2), (3, -1, 0), (7, 1, 1), (13, -1, 0), (14, 1, 2) })
		{
			Player.finishedMissions = finished;
			// The campaign is reset each round so that an earlier round's choice cannot carry
			// over.
			MissionGenerator.campaignID = -1;
			BriefingChooseWindow c = Briefing();
			c.gameObject.SetActive(true);
			Assert.Equal(campaign, MissionGenerator.campaignID);
			// The choice window stays open only when no campaign was picked.
			Assert.Equal(campaign < 0, c.gameObject.activeSelf);
			if (campaign >= 0)
				Assert.Equal(mission, MissionGenerator.missionID[campaign]);
		}
	}

	[Fact]
	public void OtherMissionsOfferTheTypesWithRewardsAndThePremiumButtonWithABooster()
	{
		new BaseScene();
		Player.finishedMissions = 8;
		BriefingChooseWindow c = Briefing();
		c.gameObject.SetActive(true);
		Assert.True(c.gameObject.activeSelf);
		Assert.False(c.nextWindow.activeSelf);
		Assert.Equal(new[] { "+25", "+50" }, c.missionTypeRewards.Skip(1).Select(t => t.text));
		// Without a booster, the premium button is hidden and its info is shown. The test-country
		// button is hidden as well.
		Assert.Equal((false, true), (c.premiumButton.activeSelf, c.premiumInfo.activeSelf));
		Assert.False(c.testCountryButtons[0].activeSelf);

		// An active booster swaps which of the two is shown, once the window's enable code reruns.
		Premium.AddBooster(eBooster.oil_cost, 1);
		c.gameObject.SetActive(false);
		c.gameObject.SetActive(true);
		Assert.Equal((true, false), (c.premiumButton.activeSelf, c.premiumInfo.activeSelf));
		// Choosing type 2 sets campaign 2 and its mission to 8, the number of missions finished
		// here. It then hides the choice and opens the briefing.
		c.SendMessage("SetMissionType", 2);
		Assert.Equal((2, 8), (MissionGenerator.campaignID, MissionGenerator.missionID[2]));
		Assert.False(c.gameObject.activeSelf);
		Assert.True(c.nextWindow.activeSelf);
	}

	[Fact]
	public void BriefingIsRefusedWithoutPlanesOrWithTooLittleFuel()
	{
		BaseScene s = new BaseScene();
		GameObject menu = Briefing().nextWindow;
		// 1000 - 900 leaves 100 fuel. The refusal asks for 200 more, so a mission needs 300, the
		// figure FuelForMission prints below.
		Player.AddFuel(-900);
		menu.SetActive(true);
		Assert.Equal("Not enough fuel for the planes. We need 200 more.\n\n", s.box.tm.text);
		Assert.False(menu.activeSelf);

		// Fuel is still short, yet the refusal now names the planes, so the plane check is made
		// before the fuel check.
		Player.planes[0].damaged = true;
		menu.SetActive(true);
		Assert.Equal("No plane is ready to fly.\n\n", s.box.tm.text);
		Assert.False(menu.activeSelf || menu.GetComponent<MenuBriefing>().windowShow.activeSelf);
	}

	[Fact]
	public void CashCounterAndPricesPrintTheirValues()
	{
		// Each text mesh carries both a CashCounter and an ExchangePrice of the same cash type.
		TextMesh[] t = new[] { eCash.gold, eCash.silver, eCash.fuel }.Select(c =>
		{
			TextMesh m = Inactive("Counter" + c).AddComponent<TextMesh>();
			m.gameObject.AddComponent<CashCounter>().type = c;
			m.gameObject.AddComponent<ExchangePrice>().type = c;
			m.gameObject.SetActive(true);
			return m;
		}).ToArray();
		// On enable, ExchangePrice writes the rate; one frame later, CashCounter overwrites it
		// with the amount held.
		Assert.Equal(new[] { "1:250", "1:100", "5:20" }, t.Select(x => x.text));
		Engine.Frame();
		Assert.Equal(new[] { "20", "500", "1000" }, t.Select(x => x.text));
		Player.AddGold(9979);
		Engine.Frame();
		// 20 + 9979 = 9999 still prints in full.
		Assert.Equal("9999", t[0].text);
		Player.AddGold(2346);
		Engine.Frame();
		// 9999 + 2346 = 12345 passes four digits and prints as 12.3k.
		Assert.Equal("12.3k", t[0].text);

		TextMesh f = Inactive("FuelForMission").AddComponent<TextMesh>();
		f.gameObject.AddComponent<FuelForMission>();
		f.gameObject.SetActive(true);
		Assert.Equal("300", f.text);
	}

	// Seeds the generator so that the next Range(0, 4) gives 0: the one-in-four offer comes.
	static void OfferComes()
	{
		// Tries seeds 1, 2, and so on until the first Range(0, 4) after seeding returns 0. It then
		// reseeds with that seed, so the next draw repeats the 0.
		int seed = 0;
		do
			Random.InitState(++seed);
		while (Random.Range(0, 4) != 0);
		Random.InitState(seed);
	}

	[Fact]
	public void MechanicSellsTheFuelTierForGoldOnYes()
	{
		BaseScene s = new BaseScene();
		Player.finishedMissions = 5;
		// Fuel becomes 1000 + 2400 = 3400 with five missions finished.
		Player.AddFuel(2400);
		OfferComes();
		Make<FuelExchange>();
		Engine.Run(120);
		Assert.False(MessageBox.IsOpen());
		// No offer comes within the first 120 frames, but one opens within 30 more.
		Assert.True(Engine.RunUntil(MessageBox.IsOpen, 30));
		// With 3400 fuel held, the offer is the 2000-fuel tier for 9 gold.
		Assert.Equal("We have more fuel than we need. Shall I sell 2000 fuel for 9 gold?\n\n", s.box.tm.text);
		Assert.True(s.box.portraits[1].activeSelf && s.box.buttons[2].activeSelf);
		s.Answer(true);
		Engine.Frame();
		// Accepting sells the fuel: 3400 - 2000 = 1400 fuel and 20 + 9 = 29 gold.
		Assert.Equal((1400, 29), (Player.GetFuel(), Player.GetGold()));
	}

	[Fact]
	public void FuelOfferTiersAndWhenNoneComes()
	{
		BaseScene s = new BaseScene();
		// At 4 missions nothing is offered, whatever the fuel. At 5, 1499 fuel is below the lowest
		// tier, and the tier rises with fuel held: 1500 sells 500, 6000 sells 5000.
		Engine.Run(60);
		(int missions, int fuel, string offer)[] cases = new[] {
			(4, 9000, null), (5, 1499, null), (5, 1500, "500 fuel for 2 "), (5, 2000, "1000 fuel for 5 "),
			(5, 4000, "3000 fuel for 12 "), (5, 5999, "4000 fuel for 14 "), (5, 6000, "5000 fuel for 15 ") };
		foreach (var c in cases)
		{
			Player.finishedMissions = c.missions;
			// Adds the difference, so fuel is set exactly to the case's amount.
			Player.AddFuel(c.fuel - Player.GetFuel());
			OfferComes();
			FuelExchange f = Make<FuelExchange>();
			Engine.Run(100);
			Assert.Equal(c.offer != null, MessageBox.IsOpen());
			if (c.offer != null)
				Assert.Contains(c.offer, s.box.tm.text);
			s.Answer(false);
			Engine.Frame();
			// Declining leaves fuel unchanged.
			Assert.Equal(c.fuel, Player.GetFuel());
			// Destroyed so that the next round's exchange is the only one running.
			Object.Destroy(f.gameObject);
		}
	}

	static void Planes(params bool[] damaged)
	{
		// The first plane in the list is the default plane.
		Player.planes = damaged.Select((d, i) => new PlayerPlane { damaged = d, isDefaultPlane = i == 0 }).ToList();
	}

	[Fact]
	public void MechanicReportsDamagedPlanesAndAllOKOnlyAfterAMission()
	{
		BaseScene s = new BaseScene();
		Tutorial.step = (int)eTutorial.finished;
		(bool[] damaged, bool mission, string report)[] cases = new[] {
			(new[] { true, false }, false, "t_MechanicPlaneDamaged"), (new[] { true, true }, false, "t_MechanicPlanesDamaged"),
			(new[] { false }, false, null), (new[] { false }, true, "t_MechanicAllPlanesOK"), (new[] { false }, false, null) };
		// One damaged plane gets the singular report and two get the plural. With none damaged,
		// nothing is said unless ShowNoDamagedPlanesText was called first, and that works once:
		// the fifth case is silent again.
		foreach (var c in cases)
		{
			Planes(c.damaged);
			if (c.mission)
				Mechanic.ShowNoDamagedPlanesText();
			Mechanic m = Make<Mechanic>();
			Engine.Run(140);
			Assert.Equal(c.report != null, MessageBox.IsOpen());
			if (c.report != null)
				Assert.Equal(Trl.Get(c.report) + "\n\n", s.box.tm.text);
			// Any report comes with the mechanic's portrait, portraits[1].
			Assert.True(!MessageBox.IsOpen() || s.box.portraits[1].activeSelf);
			s.Answer(false);
			Object.Destroy(m.gameObject);
		}

		// Before the tutorial is finished, a damaged plane brings no report.
		Tutorial.step = 0;
		Planes(true);
		Make<Mechanic>();
		Engine.Run(140);
		Assert.False(MessageBox.IsOpen());
	}

	[Fact]
	public void FixDeadlockRepairsADefaultPlaneAndHealsTheFirstWoundedPilotOfEachSeat()
	{
		// All three planes are damaged, with the first as the default one. All starting pilots and
		// a spare pilot-seat pilot are wounded.
		Planes(false, true, true);
		Player.planes[0].damaged = true;
		Player.pilots.ForEach(p => p.state = ePilotState.wounded);
		Pilot spare = new Pilot();
		spare.Init(ePilotSkill.pilot);
		spare.state = ePilotState.wounded;
		Player.pilots.Add(spare);
		Make<FixDeadlock>();
		Engine.Frame();
		// Only the default plane is repaired, and repairsDone becomes 1.
		Assert.Equal(new[] { false, true, true }, Player.planes.Select(p => p.IsDamaged()));
		Assert.Equal(1, Player.repairsDone);
		// The three starting pilots are healed; the spare, a second wounded pilot for its seat,
		// stays wounded.
		Assert.Equal(new[] { false, false, false, true }, Player.pilots.Select(p => p.IsWounded()));

		// No damaged default plane: the first damaged plane is fixed; with a sound plane none is.
		Planes(false, true, true);
		Player.planes[0].damaged = true;
		Player.planes[0].isDefaultPlane = false;
		Make<FixDeadlock>();
		Engine.Frame();
		// With no default plane damaged, the first damaged plane is repaired instead.
		Assert.Equal(new[] { false, true, true }, Player.planes.Select(p => p.IsDamaged()));
		Planes(true, false);
		Make<FixDeadlock>();
		Engine.Frame();
		// A sound plane exists here, so no plane is repaired and repairsDone stays at 2.
		Assert.Equal(new[] { true, false }, Player.planes.Select(p => p.IsDamaged()));
		Assert.Equal(2, Player.repairsDone);
		// The spare was healed in one of the later runs, once it was the only wounded pilot of its
		// seat.
		Assert.False(spare.IsWounded());
	}

	[Fact]
	public void DailyChallengeClaimAddsTheRewardAndClosesIt()
	{
		DailyChallengeWindow w = Inactive("DailyChallenge").AddComponent<DailyChallengeWindow>();
		w.tm = Label("Text", w.gameObject);
		w.tReward = Text("Reward", w.gameObject);
		w.claimRewardButton = Child("Claim", w.gameObject);
		w.gameObject.SetActive(true);
		// The challenge is not yet complete, so the claim button is hidden while the reward text
		// shows.
		Assert.False(w.claimRewardButton.activeSelf);
		Assert.True(w.tReward.gameObject.activeSelf);
		int reward = Premium.GetDCReward();
		// Three BuildStructure calls complete the challenge; Print then shows the claim button.
		for (int i = 0; i < 3; i++)
			Premium.BuildStructure();
		w.Print();
		Assert.True(w.claimRewardButton.activeSelf);
		Assert.Equal("Reward: " + reward, w.tReward.text);

		w.SendMessage("ClaimReward");
		Assert.Equal(Trl.Get("tDailyChallengeFinished"), w.tm.text);
		Assert.False(w.claimRewardButton.activeSelf || w.tReward.gameObject.activeSelf);
		// Reloading shows that the claimed reward was saved: 20 + reward gold.
		Player.Load();
		Assert.Equal(20 + reward, Player.GetGold());
		Assert.False(Premium.IsActiveDC());
	}
}
