/*
 * Acts as a placeholder that spawns the player nation's vehicle of this type as a friendly unit,
 * optionally as a factory objective or following a track. Spawning waits four frames after enable.
 * On a mission the placeholder is destroyed; in the base the vehicle is parented to the hidden
 * placeholder.
 */
using UnityEngine;
using System.Collections;

public class BaseVehicle : MonoBehaviour
{
  public eqType type;
  public Track track;
  public bool addFactory;
  public bool initialized;

  public void OnEnable()
  {
    StartCoroutine(Initialize());
  }

  public IEnumerator Initialize()
  {
    yield return null;
    yield return null;
    yield return null;
    yield return null;

    // Re-enabling restarts the coroutine, but this flag stops a second spawn.
    if (initialized) yield break;
    initialized = true;

    transform.localScale = new Vector3(1, 1, 1);

    eParty party = eParty.friend;

    var prefab = ArmyManager.Get((eNation)Player.GetNation(), type);
    if (prefab != null)
    {
      var g = Instantiate(prefab, transform.position, transform.rotation);
      g.SendMessage("SetParty", party);
      if (addFactory)
      {
        g.SendMessage("SetObjective", true);
        g.AddComponent<Factory>();
      }
      g.SendMessage("SetObjective", false);
      g.SendMessage("DestroyRoadVechicle", SendMessageOptions.DontRequireReceiver);
      g.SendMessage("RestorePositionOnMission", SendMessageOptions.DontRequireReceiver);

      if (track != null)
      {
        var tr = g.AddComponent<TrackVehicle>();
        tr.track = track;
      }

      if (!Mission.on) g.transform.parent = transform;
    }

    if (Mission.on)
      Destroy(gameObject);
    else
      GetComponent<Renderer>().enabled = false;
  }
}
