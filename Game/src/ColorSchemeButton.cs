/*
 * Picks a random nation color for area type "type", drops any custom setup, repaints the current
 * plane and saves.
 */
using UnityEngine;

public class ColorSchemeButton : MonoBehaviour
{
  public int type;

  void Start()
  {
  }

  void Click()
  {
    var id = ChangeMaterial.GetNationAreaColor((eNation)Player.GetNation(), type);
    PlayerPlanes.playerPlane.colorID = id;
    PlayerPlanes.playerPlane.colorSetup = null;
    PlayerPlanes.currentPlane.SendMessage("SetColorID", PlayerPlanes.playerPlane.colorID);
    Player.Save();
  }
}
