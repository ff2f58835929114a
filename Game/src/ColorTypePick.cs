using UnityEngine;

public class ColorTypePick : MonoBehaviour
{

  public eColorSetup type;
  public Renderer color;
  public static ColorTypePick instance;

  public void OnEnable()
  {
    SetColor();
  }

  public void Click()
  {
    PaintDecalList.SetID((int)type);
    instance = this;
  }

  public void SetColor()
  {
    // Only types below 6 have a swatch. colorSetup overrides colorID, and an unknown ID leaves the
    // swatch unchanged.
    if((int)type < 6)
    {
      if(PlayerPlanes.playerPlane.colorSetup != null)
      {
        Color c = PlayerPlanes.playerPlane.colorSetup.colors[(int)type];
        color.material.color = c;
      }
      else
      {
        PlaneColorSetup setup = AirplaneMaterialManager.GetSetupByID(PlayerPlanes.playerPlane.colorID);
        if(setup != null)
        {
          Color c = setup.colors[(int)type];
          color.material.color = c;
        }
      }
    } 
  }

  public static void SetDecal(int decal)
  {

  }

  /// <summary>
  /// Tints the last clicked pick. This needs a Click first, since instance starts null.
  /// </summary>
  public static void SetColor(Color c)
  {
    Color color = c;
    instance.color.material.color = color;
  }
}
