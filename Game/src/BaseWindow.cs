/*
 * Keeps shared reference counts while a base window is open: enabling raises the camera-lock and
 * button-hiding counters picked by the flags, and disabling lowers them.
 */
using UnityEngine;

public class BaseWindow : MonoBehaviour 
{
  public bool lockCamera = true;
  public bool hideBoostersButtons = true;
  public bool hideUtilsButtons = true;

  public void OnEnable()
  {
    if (lockCamera)
      BaseCamera.IncreaseCameraLock();

    if (hideBoostersButtons)
      BaseMenu.IncreaseHideBoostersButtons();

    if (hideUtilsButtons)
      BaseMenu.IncreaseHideUtilsButtons();

    BaseMenu.IncreaseOpenedBaseWindows();
  }

  /// <summary>
  /// The flags must not change while enabled, or these decrements won't match.
  /// </summary>
  public void OnDisable()
  {
    if (lockCamera)
      BaseCamera.DecreaseCameraLock();

    if (hideBoostersButtons)
      BaseMenu.DecreaseHideBoostersButtons();

    if (hideUtilsButtons)
      BaseMenu.DecreaseHideUtilsButtons();

    BaseMenu.DecreaseOpenedBaseWindows();
  }
}
