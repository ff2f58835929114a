using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;

/// <summary>
/// The game state of the chosen nation. Each nation keeps its own save: a JSON text under the
/// SaveWrapper key "player" + nation; the chosen nation is under "nation". The state is read
/// back on first use, so a new run goes on where the last one saved.
/// </summary>
public class Player
{
	public const string saveKey = "player";

	public static int finishedMissions;
	public static int[] structures;
	public static int[] skills;
	public static List<PlayerPlane> planes;
	public static List<Pilot> pilots;
	public static int repairsDone;
	/// <summary>
	/// Room in one hangar, barrack and fuel tank.
	/// </summary>
	public static int planesInHangar = 2;
	public static int pilotsInBarrack = 6;
	public static int fuelInTank = 2000;

	static int nation;
	static int gold, silver, fuel;

	static Player()
	{
		Load();
	}

	public static void Load()
	{
		nation = SaveWrapper.GetInt("nation", 0);
		string s = SaveWrapper.GetString(saveKey + nation);
		if(s.Length > 0)
			Read(JsonNode.Parse(s).AsObject());
		else
			NewGame();
	}

	public static void Save()
	{
		SaveWrapper.SetInt("nation", nation);
		SaveWrapper.SetString(saveKey + nation, Write().ToJsonString());
		SaveWrapper.Save();
	}

	/// <summary>
	/// Starts this nation over; the other nations keep their saves.
	/// </summary>
	public static void DeleteSave()
	{
		SaveWrapper.DeleteKey(saveKey + nation);
		SaveWrapper.Save();
		NewGame();
		// The cloud gets the reset save too, or the next login would bring the old one back.
		if(CloudSave_UserSession.IsLoggedIn())
			CloudSave_Controller.Instance.TrySendDeletedSave();
	}

	public static int GetNation()
	{
		return nation;
	}

	public static void SetNation(int n)
	{
		SaveWrapper.SetInt("nation", n);
		SaveWrapper.Save();
		Load();
	}

	static void NewGame()
	{
		finishedMissions = 0;
		gold = 20;
		silver = 500;
		fuel = 1000;
		repairsDone = 0;
		structures = new int[] { 1, 1, 1, 1, 0, 0 };
		skills = new int[4];
		Tutorial.step = 0;
		Premium.bank = 0;
		Premium.boosterEnd = new long[Premium.boostersCount];
		Premium.dcDay = 0;
		Premium.dcBuilt = 0;
		Premium.dcClaimed = false;

		PlayerPlane p = new PlayerPlane();
		p.type = nation;
		p.colorID = ChangeMaterial.col[nation * 15];
		p.isDefaultPlane = true;
		planes = new List<PlayerPlane>() { p };

		// The default plane starts with a crew in every seat.
		pilots = new List<Pilot>();
		for(int i = 0; i < p.pilotTypes.Length; i++) {
			Pilot pilot = new Pilot();
			pilot.Init(p.pilotTypes[i]);
			pilot.state = ePilotState.inPlane;
			pilots.Add(pilot);
			p.crew[i] = pilot;
		}
	}

	static void Read(JsonObject o)
	{
		finishedMissions = (int)o["finishedMissions"];
		gold = (int)o["gold"];
		silver = (int)o["silver"];
		fuel = (int)o["fuel"];
		repairsDone = (int)o["repairsDone"];
		structures = Ints(o["structures"]);
		skills = Ints(o["skills"]);
		Tutorial.step = (int)o["tutorial"];
		Premium.bank = (int)o["bank"];
		Premium.boosterEnd = o["boosters"].AsArray().Select(x => (long)x).ToArray();
		Premium.dcDay = (int)o["dcDay"];
		Premium.dcBuilt = (int)o["dcBuilt"];
		Premium.dcClaimed = (bool)o["dcClaimed"];

		pilots = new List<Pilot>();
		foreach(JsonNode j in o["pilots"].AsArray()) {
			Pilot p = new Pilot();
			p.skills = Ints(j["skills"]);
			p.state = (ePilotState)(int)j["state"];
			pilots.Add(p);
		}

		planes = new List<PlayerPlane>();
		foreach(JsonNode j in o["planes"].AsArray()) {
			PlayerPlane p = new PlayerPlane();
			p.type = (int)j["type"];
			p.colorID = (int)j["colorID"];
			p.isDefaultPlane = (bool)j["default"];
			p.damaged = (bool)j["damaged"];
			p.fuel = (int)j["fuel"];
			p.pilotTypes = Ints(j["seats"]).Select(x => (ePilotSkill)x).ToArray();
			p.crew = Ints(j["crew"]).Select(x => x < 0 ? null : pilots[x]).ToArray();
			JsonNode c = j["paint"];
			if(c != null) {
				float[] f = c["colors"].AsArray().Select(x => (float)x).ToArray();
				p.colorSetup = new PlaneColorSetup();
				p.colorSetup.id = (int)c["id"];
				p.colorSetup.decals = Ints(c["decals"]);
				p.colorSetup.colors = new Color[f.Length / 4];
				for(int i = 0; i < p.colorSetup.colors.Length; i++)
					p.colorSetup.colors[i] = new Color(f[i * 4], f[i * 4 + 1], f[i * 4 + 2], f[i * 4 + 3]);
			}
			planes.Add(p);
		}
	}

	static JsonObject Write()
	{
		JsonObject o = new JsonObject();
		o["finishedMissions"] = finishedMissions;
		o["gold"] = gold;
		o["silver"] = silver;
		o["fuel"] = fuel;
		o["repairsDone"] = repairsDone;
		o["structures"] = Array(structures);
		o["skills"] = Array(skills);
		o["tutorial"] = Tutorial.step;
		o["bank"] = Premium.bank;
		o["boosters"] = new JsonArray(Premium.boosterEnd.Select(x => (JsonNode)x).ToArray());
		o["dcDay"] = Premium.dcDay;
		o["dcBuilt"] = Premium.dcBuilt;
		o["dcClaimed"] = Premium.dcClaimed;

		JsonArray a = new JsonArray();
		foreach(PlayerPlane p in planes) {
			JsonObject j = new JsonObject();
			j["type"] = p.type;
			j["colorID"] = p.colorID;
			j["default"] = p.isDefaultPlane;
			j["damaged"] = p.damaged;
			j["fuel"] = p.fuel;
			j["seats"] = Array(p.pilotTypes.Select(x => (int)x));
			j["crew"] = Array(p.crew.Select(x => pilots.IndexOf(x)));
			if(p.colorSetup != null) {
				JsonObject c = new JsonObject();
				c["id"] = p.colorSetup.id;
				c["decals"] = Array(p.colorSetup.decals);
				c["colors"] = new JsonArray(p.colorSetup.colors.SelectMany(x => new float[] { x.r, x.g, x.b, x.a }).Select(x => (JsonNode)x).ToArray());
				j["paint"] = c;
			}
			a.Add(j);
		}
		o["planes"] = a;

		a = new JsonArray();
		foreach(Pilot p in pilots) {
			JsonObject j = new JsonObject();
			j["skills"] = Array(p.skills);
			j["state"] = (int)p.state;
			a.Add(j);
		}
		o["pilots"] = a;
		return o;
	}

	static int[] Ints(JsonNode a)
	{
		return a.AsArray().Select(x => (int)x).ToArray();
	}

	static JsonArray Array(IEnumerable<int> v)
	{
		return new JsonArray(v.Select(x => (JsonNode)x).ToArray());
	}

	public static int GetBuildingsCount(int t)
	{
		return structures[t];
	}

	public static void UpgradeStructure(eBuilding t)
	{
		structures[(int)t]++;
	}

	public static int GetPlanesCount()
	{
		return planes.Count;
	}

	public static int GetPilotsCount()
	{
		return pilots.Count;
	}

	public static Pilot GetPilot(int i)
	{
		return pilots[i];
	}

	public static int GetGold()
	{
		return gold;
	}

	/// <summary>
	/// Half of any gold earned is also set aside in the premium bank.
	/// </summary>
	public static void AddGold(int v)
	{
		gold += v;
		if(v > 0)
			Premium.bank += v / 2;
	}

	public static int GetSilver()
	{
		return silver;
	}

	public static void AddSilver(int v)
	{
		silver += v;
	}

	public static int GetFuel()
	{
		return fuel;
	}

	public static void AddFuel(int v)
	{
		fuel += v;
	}

	public static int GetCash(eCash t)
	{
		if(t == eCash.gold)
			return gold;
		if(t == eCash.silver)
			return silver;
		return fuel;
	}

	/// <summary>
	/// Exchange rates: fuel for 1 gold, silver for 1 gold, fuel for 5 silver.
	/// </summary>
	public static int GoldFuelPrice()
	{
		return 250;
	}

	public static int SilverPrice()
	{
		return 100;
	}

	public static int FuelPrice()
	{
		return 20;
	}

	/// <summary>
	/// Fuel one mission of every undamaged plane takes.
	/// </summary>
	public static int GetFuelAmountForPlanes()
	{
		int n = 0;
		foreach(PlayerPlane p in planes)
			if(!p.IsDamaged())
				n += p.fuel;
		return n;
	}
}
