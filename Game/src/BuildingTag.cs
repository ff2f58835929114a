/*
 * Shows a building type's count, price and fill progress, and buys one more level with gold or
 * silver. A purchase saves the player, reprints, and calls BaseStructures.Apply so the new
 * building appears in the base.
 */
using UnityEngine;

public class BuildingTag : MonoBehaviour
{
	public eBuilding type;
	public TextMesh tmN;
	public TextMesh tmP;
	public GameObject btn;
  public Renderer progress;
	public bool useGold;
	public int price = 50;

  public void OnEnable()
  {
    Print();
  }

  public int Price()
  {
    var m = 1.0f;
    if (Premium.HasBooster((int)eBooster.oil_cost))
      m = 0.5f;

    // Example: price 50, level 5, skill 2 and no booster gives 50 × 2 × 0.9 = 90; the oil_cost
    // booster halves it to 45. The int cast truncates.
    return (int)((price * m) * ((5 + Player.structures[(int)type]) / 5.0f) * ((100 - Player.skills[2] * 5) / 100.0f));
  }

	public void Print()
	{
    var t = (int)type;
    // Balloons and AA are capped by the objects placed in the scene; with no registered objects
    // the total is 0, so the stored count is clamped to 0.
    if (type == eBuilding.baloon || type == eBuilding.aa)
    {
      var n = Player.structures[(int)type];
      var nmax = BaseStructures.GetTotalBuildingsCount(type);
      if (n > nmax)
      {
        n = nmax;
        Player.structures[(int)type] = n;
      }
      tmN.text = "" + n + "/" + nmax + "x " + Trl.Get("tBuilding_" + t);

      if (btn != null)
        btn.SetActive(n < nmax);
    }
    else
    {
      tmN.text = "" + Player.structures[(int)type] + "x " + Trl.Get("tBuilding_" + t);

      if (btn != null)
        btn.SetActive(true);
    }

    tmN.gameObject.SendMessage("TextChanged");

    tmP.text = "" + Price();

    // Fill ratio of current use to capacity, e.g. 3 planes in 2 hangars of 4 gives 0.375; it stays
    // 0 with no buildings.
    float p = 0;
    if (Player.structures[(int)type] > 0)
    {
      if (type == eBuilding.hangar)
        p = Player.GetPlanesCount() / ((1.0f * Player.structures[(int)type]) * Player.planesInHangar);
      if (type == eBuilding.barracks)
        p = (Player.GetPilotsCount() * 1.0f) / ((Player.pilotsInBarrack) * Player.structures[(int)type]);
      if (type == eBuilding.fuelTank)
        p = Player.GetFuel() / ((1.0f * Player.fuelInTank) * Player.structures[(int)type]);
      if (type == eBuilding.workshop)
        p = Player.repairsDone / (1.0f * Player.structures[(int)type]);
    }

    progress.material.SetFloat("_progress", p);
	}

  public void Build()
  {
    if (useGold)
    {
      if (Player.GetGold() < Price())
      {
        Radio.MessageBase("NotEnoughGold");
        MessageBox.ShowGoldInApp(Trl.Get("t_NotEnoughGold"));
        return;
      }

      Player.AddGold(-Price());
      Player.UpgradeStructure(type);
      Premium.BuildStructure();
    }
    else
    {
      if (Player.GetSilver() < Price())
      {
        Radio.MessageBase("NoSilver");
        MessageBox.Show(Trl.Get("t_NoSilver"));
        return;
      }

      Player.AddSilver(-Price());
      Player.UpgradeStructure(type);
      Premium.BuildStructure();
    }

    Player.Save();
    Print();
    BaseStructures.Apply();
  }
}
