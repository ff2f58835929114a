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
    // Only the color types, below decalFront, have a swatch. colorSetup overrides colorID, and an
    // unknown ID leaves the swatch unchanged.
    if(type < eColorSetup.decalFront)
    {
      if(PlayerPlanes.playerPlane.colorSetup != null)
      {
        color.material.color = PlayerPlanes.playerPlane.colorSetup.colors[(int)type];
      }
      else
      {
        PlaneColorSetup setup = AirplaneMaterialManager.GetSetupByID(PlayerPlanes.playerPlane.colorID);
        if(setup != null)
        {
          color.material.color = setup.colors[(int)type];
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
    instance.color.material.color = c;
  }
}
