/*
 * Applies a generated airplane material to all listed renderers. Start uses the nation's color for
 * the current mission area unless SetColorID or SetColorSetup has already run, since both mark the
 * object initialized.
 */
using UnityEngine;

public class ChangeMaterial : MonoBehaviour
{    
  public eNation nation;
	public Renderer[] renderers;
  bool initialized;
  int id = -1;

  public void Start()
  {
    if (initialized) return;

    var tid = id;
    if (id < 0)
      tid = GetNationColor(nation);

    CreateTexture(tid);
  }

  void CreateTexture(int cid)
  {
    var mat = AirplaneMaterialManager.Generate(cid);

    foreach (var r in renderers)
      if (r != null) r.material = mat;
  }

  public void SetColorID(int newID)
  {
    initialized = true;
    id = newID;
    CreateTexture(id);
  }

  public void SetColorSetup(PlaneColorSetup s)
  {
    initialized = true;
    var mat = AirplaneMaterialManager.GenerateS(s);

    foreach (var r in renderers)
      if (r != null) r.material = mat;
  }

  public static int GetNationColor(eNation nation)
  {
    if (nation == eNation.num) nation = eNation.en;
    return GetNationAreaColor(nation, MissionGenerator.areaType);
  }

  public static int GetNationAreaColor(eNation nation, int lType)
  {
    if (nation == eNation.num) nation = eNation.en;

    var n = (int)nation;

    // Each nation owns 15 table entries, 3 per area type, and one of the 3 is picked at random:
    // nation 1 with area type 2 gives index 21 to 23. Area type must be 0 to 4 to stay in the
    // nation's row.
    var cid = n * 15 + lType * 3 + UnityEngine.Random.Range(0, 3); 
    return col[cid];
  }

  public static int[] col = new int[]
  {
    0, 0, 0, 10, 10, 10, 20, 20, 20, 20, 20, 20, 20, 20, 20,
    100, 100, 100, 110, 110, 110, 120, 120, 120, 130, 130, 130, 140, 140, 140,
    200, 200, 200, 210, 210, 210, 220, 220, 220, 230, 230, 230, 240, 240, 240,
    300, 300, 300, 310, 310, 310, 320, 320, 320, 330, 330, 330, 340, 340, 340,
    400, 400, 400, 400, 400, 400, 400, 400, 400, 400, 400, 400, 400, 400, 400,
  };  
}
