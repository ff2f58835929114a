/// <summary>
/// Briefing of the generated mission: the text of its terrain ("tBriefing_" + eTerrainType name)
/// with a target name from its country. Made once per mission; Init forgets it.
/// </summary>
public class BriefingGenerator
{
	static string briefing;

	public static void Init()
	{
		briefing = null;
	}

	public static string GetBriefing()
	{
		Country c = MissionGenerator.country;
		if(briefing != null || c == null)
			return briefing;

		eTerrainType t = (eTerrainType)MissionGenerator.locationID;
		string target = c.GetTownName();
		if(t == eTerrainType.river || t == eTerrainType.delta)
			target = c.GetRiverName();
		if(t == eTerrainType.seashore || t == eTerrainType.sea)
			target = c.GetSeaName();
		if(t == eTerrainType.strait)
			target = c.GetStraitName();
		if(t == eTerrainType.island)
			target = c.GetIslandName();
		if(t == eTerrainType.islands)
			target = c.GetArchipelagoName();
		if(t == eTerrainType.canal)
			target = c.GetCanalName();

		briefing = Trl.GetFormat("tBriefing_" + t, target.Trim(), Trl.Get("tCountry_" + c.countryName));
		return briefing;
	}
}
