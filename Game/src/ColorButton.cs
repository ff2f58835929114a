/*
 * A palette button that shows either a paint color or a decal texture and, unless padlocked, sends
 * the choice to its parent and to ColorTypePick.
 */
using UnityEngine;

public class ColorButton : MonoBehaviour {

  public Renderer colorR;
  public Renderer textureR;
  public Renderer decalR;
  public Renderer planeR;
  public GameObject planeBkg;
  public GameObject padlock;

  Renderer color;
  Color currColor;
  /// <summary>
  /// -10 means no decal was set, so Click treats the button as a paint color.
  /// </summary>
  int decal = -10;
  string textureName = "";

  public void SetPaintColor(Color c)
  {
    color = colorR;
    color.enabled = true;
    currColor = c;
    color.material.color = c;
  }

  public void SetTextureName(string tn)
  {
    textureName = tn;
  }

  public void SetDecal(int d)
  {
    // A negative id selects the plane preview with its background; the sign is dropped, so -3
    // loads textureName + "3".
    if (d < 0)
    {
      color = planeR;
      d *= -1;
      planeBkg.GetComponent<Renderer>().enabled = true;
    }
    else
      color = decalR;

    color.enabled = true;
    decal = d;

    color.material.mainTexture = Resources.Load("PLANE_TEXTURES/" + textureName + decal) as Texture2D;
  }

  public void Locked(bool b)
  {
    padlock.SetActive(b);
  }

	public void Click()
  {
    if (padlock.activeSelf)
      return;

    if (decal > -10)
    {
      transform.parent.gameObject.SendMessage("SetDecal", decal);
      ColorTypePick.SetDecal(decal);
    }
    else
    {
      transform.parent.gameObject.SendMessage("PaintColor", currColor);
      ColorTypePick.SetColor(currColor);
    }
  }
}
