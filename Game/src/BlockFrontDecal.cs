/*
 * Shows or hides a decal's renderer and collider by the plane body's block flags; a blocked front
 * decal stays hidden even when it is also a side decal.
 */
using UnityEngine;

public class BlockFrontDecal : MonoBehaviour 
{
  public bool front;
  public bool side;

  void OnEnable()
  {
    if (front)
      Show(!PlayerPlanes.planeBody.blockFrontDecal);
    if (side && !(front && PlayerPlanes.planeBody.blockFrontDecal))
      Show(!PlayerPlanes.planeBody.blockSideDecal);
  }

  void Show(bool b)
  {
    GetComponent<Renderer>().enabled = b;
    GetComponent<MeshCollider>().enabled = b;
  }
}
