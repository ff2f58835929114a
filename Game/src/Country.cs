/*
 * Describes a country for mission generation: which terrain types and nations it supports and how
 * to draw random place names. Names come from translation entries keyed by a category prefix plus
 * countryName, each holding a comma-separated list.
 */
using UnityEngine;

public enum eTerrainType
{
  /// <summary>
  /// none is -1 so the real types start at 0; HasTerrain returns false for it.
  /// </summary>
  none = -1,
  land,
  river,
  delta,
  seashore,
  strait,
  island,
  islands,
  sea,
  canal  
}

public class Country : MonoBehaviour
{
  public int countryID;
  public string countryName = "";
  public eCondition condition;
  public bool land = true;
  public bool river = true;
  public bool delta = true;
  public bool seashore = true;
  public bool strait = true;
  public bool island = true;
  public bool islands = true;
  public bool sea = true;
  public bool canal;

  public eNation[] nations;

  /// <summary>
  /// Order matches the GetAreaName indices used by the getters, 0 for towns to 6 for canals.
  /// </summary>
  private static string[] names = new string[]{ "tTowns_", "tRivers_", "tSeas_", "tStraits_", "tIslands_", "tArchipelagos_", "tCanal_" };

  public string GetTownName() { return GetAreaName(0); }
  public string GetRiverName() { return GetAreaName(1); }
  public string GetSeaName() { return GetAreaName(2); }
  public string GetStraitName() { return GetAreaName(3); }
  public string GetIslandName() { return GetAreaName(4); }
  public string GetArchipelagoName() { return GetAreaName(5); }
  public string GetCanalName() { return GetAreaName(6); }

  string GetAreaName(int i)
  {
    if (!Trl.Has(names[i] + countryName))
      return "";

    var n = Trl.Get(names[i] + countryName);

    if (n == "")
      return "";

    string[] parts;
    // When lineBreakCH is on and the text holds the ideographic comma, that splits the list;
    // otherwise the ASCII comma does. Parts aren't trimmed, so "A, B" can yield " B".
    if (MUI_data.lineBreakCH && n.IndexOf('、') >= 0)
      parts = n.Split('、');
    else
      parts = n.Split(',');

    // Random.Range with ints excludes the upper bound, so each part is equally likely.
    return parts[Random.Range(0, parts.Length)];
  }

  public bool HasNation(eNation n)
  {
    foreach (eNation e in nations)
    {
      if (e == n) return true;
    }
    return false;
  }

  public bool HasTerrain(eTerrainType tt)
  {
    bool b = false;
    switch (tt)
    {
      case eTerrainType.land:
        b = land;
        break;
      case eTerrainType.river:
        b = river;
        break;
      case eTerrainType.delta:
        b = delta;
        break;
      case eTerrainType.seashore:
        b = seashore;
        break;
      case eTerrainType.strait:
        b = strait;
        break;
      case eTerrainType.island:
        b = island;
        break;
      case eTerrainType.islands:
        b = islands;
        break;
      case eTerrainType.sea:
        b = sea;
        break;
      case eTerrainType.canal:
        b = canal;
        break;
    }

    return b;
  }
}
