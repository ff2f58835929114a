/*
 * On a mission, counts scene instances per building type and destroys each one beyond the player's
 * built count; otherwise registers it with BaseStructures.
 */
using UnityEngine;

public class BaseStructure : MonoBehaviour 
{
  public eBuilding type;
  public static int[] data;

  public void Awake()
  {
    Reset();
  }

  public void Start()
  {
    if (Mission.on && CanDestroy(type))
      Destroy(gameObject);
    else
      BaseStructures.Add(type, gameObject);
  }

  public static bool CanDestroy(eBuilding t)
  {
    data[(int)t]++;
    return (data[(int)t] > Player.GetBuildingsCount((int)t));
  }

  public static void Reset()
  {
    data = new int[6];
  }
}
