using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Picks the next mission: campaign, its mission number, country and terrain (locationID, an
/// eTerrainType). The mission scene, MissionCode and the briefing read the statics.
/// </summary>
public class MissionGenerator : MonoBehaviour
{
	public Country[] countries = new Country[0];
	/// <summary>
	/// Area type of each nation's front, by nation; it picks the color setup, town hue and plane
	/// colors.
	/// </summary>
	public int[] nationAreaType = new int[] { 0, 1, 2, 3, 4 };

	public static MissionGenerator instance;
	public static int areaType;
	public static int campaignID;
	public static int[] missionID = new int[4];
	public static int locationID = -1;
	public static int countryID = -1;
	public static Country country;
	public static Color[] townHue = new Color[] {
		new Color(1f, 0.9f, 0.8f, 0.2f),
		new Color(0.9f, 0.9f, 1f, 0.2f),
		new Color(0.8f, 0.9f, 1f, 0.3f),
		new Color(1f, 0.95f, 0.85f, 0.2f),
		new Color(0.9f, 1f, 0.8f, 0.3f),
	};

	public void Awake()
	{
		instance = this;
	}

	public int GetBaseAreaType()
	{
		areaType = nationAreaType[Player.GetNation()];
		return areaType;
	}

	/// <summary>
	/// The campaign type the player picked in the briefing.
	/// </summary>
	public void SetMissionType(int type)
	{
		SetCampaign(type);
	}

	/// <summary>
	/// Campaign 1 comes every seventh mission, so its number counts those; the others count all
	/// finished missions.
	/// </summary>
	public static void SetCampaign(int c)
	{
		campaignID = c;
		missionID[c] = c == 1 ? Player.finishedMissions / 7 : Player.finishedMissions;
		if(instance != null)
			instance.Generate();
	}

	public static int GetCampaignTypeExtraReward(int type)
	{
		return type * 25;
	}

	/// <summary>
	/// ColorSetup 0 is the hangar; the area types follow.
	/// </summary>
	public static int GetColorSetup(int area)
	{
		return area + 1;
	}

	void InitFirstMission()
	{
		SetCampaign(0);
	}

	/// <summary>
	/// A random country fighting with the player's nation (premium ones only in premium mode) and
	/// one of its terrains.
	/// </summary>
	void Generate()
	{
		GetBaseAreaType();
		List<Country> list = new List<Country>();
		foreach(Country c in countries)
			if(c.HasNation((eNation)Player.GetNation()) && (c.condition == eCondition.none || Premium.IsPremiumMode()))
				list.Add(c);
		if(list.Count == 0)
			return;
		country = list[Random.Range(0, list.Count)];
		countryID = country.countryID;

		List<int> terrains = new List<int>();
		for(int t = (int)eTerrainType.land; t <= (int)eTerrainType.canal; t++)
			if(country.HasTerrain((eTerrainType)t))
				terrains.Add(t);
		locationID = terrains.Count > 0 ? terrains[Random.Range(0, terrains.Count)] : (int)eTerrainType.land;
		BriefingGenerator.Init();
	}
}
