/*
 * Collects the scene's building objects per type and shows only as many as the player has built.
 * BaseStructure instances register in their Start; this component waits four frames before
 * applying, and BuildingTag calls Apply again after each purchase.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class BArray
{
  public eBuilding type;
  public GameObject[] data;
  public int num;

  public void Add(GameObject p)
  {
    if (data == null) { data = new GameObject[32]; num = 0; }
    // Fixed capacity of 32 objects per type, created on the first add.
    data[num++] = p;
  }

  public void Apply()
  {
    int c = Player.GetBuildingsCount((int)type);

    // Registration order decides visibility: with a count of 2, objects 0 and 1 are shown and the
    // rest hidden.
    for (int i = 0; i < num; i++)
      if (data[i] != null) 
        data[i].SetActive((i < c));
  }
}

public class BaseStructures : MonoBehaviour
{

  public GameObject[] hangars;
  public GameObject[] workshops;
  public GameObject[] tents;
  public GameObject[] fuelTanks;
  public GameObject[] baloons;
  public GameObject[] AA;

  public static BArray[] data;

  public void Awake()
  {
    data = new BArray[6];

    for (int i = 0; i < data.Length; i++)
    {
      data[i] = new BArray();
      data[i].type = (eBuilding)i;
    }
  }

  public IEnumerator Start()
  {
    yield return null;
    yield return null;
    yield return null;
    yield return null;
    Apply();
  }

  public static void Add(eBuilding t, GameObject p)
  {
    data[(int)t].Add(p);
  }

  public static void Apply()
  {
    foreach (var d in data)
      d.Apply();
  }

  public static int GetTotalBuildingsCount(eBuilding t)
  {
    if (data == null) return 0;
    return data[(int)t].num;
  }
}
