/*
 * Runs the paint-color window: builds one palette from colors followed by colorsB, and lets a
 * joystick drive it. Each frame it checks whether joystick UI input is present, toggles the
 * window-switch buttons and tints the selectors to match, and forwards mapped button actions as
 * Click messages. OnPickButtonSelectionPrev and Next move the selection among the color-type picks
 * in controllerPickButtonsOrder.
 */
using UnityEngine;

public class ColorsList : MonoBehaviour
{
  public Color[] colors;
  public Color[] colorsB;
  public GameObject buttonsSelector1, buttonsSelector2;

  public ControllerSelectionWindow controllerWindowTypePicks;
  public ControllerSelectionWindow controllerWindowColorsList;
  public ControllerSelectable controllerButtonPrevWnd;
  public ControllerSelectable controllerButtonNextWnd;
  public ControllerSelectable controllerButtonBack;
  public ControllerSelectable controllerButtonUnlock;
  public GameObject[] controllerPickButtonsOrder;
  public GameObject openSelectSchemesButton;
  /// <summary>
  /// Set to 512 on enable and disable; nothing else here changes it.
  /// </summary>
  public static int res = 512;

  public static ColorsList instance;
  private Color[] fullList;
  private bool haveJoystickUI = false;

  public void Awake()
  {
    instance = this;

    // fullList keeps colors first and colorsB after them, so colorsB[i] sits at colors.Length + i.
    fullList = new Color[colors.Length + colorsB.Length];

    int i;
    for (i = 0; i < colors.Length; ++i)
    {
      fullList[i] = colors[i];
    }
    for (i = 0; i < colorsB.Length; ++i)
    {
      fullList[colors.Length + i] = colorsB[i];
    }
  }

  public void OnEnable()
  {
    res = 512;

    // Cached so Update only refreshes the buttons when joystick presence changes.
    haveJoystickUI = ControllerInput.HaveUIInputFromJoystick();
    UpdateControlsForAttachedJoystick();

    controllerWindowColorsList.SetUIClickAction(ControllerInput.eAction.UI_Action_Context1);
    controllerWindowColorsList.SetShowActionIconOnSelection(true);

    // With no current paint or decal list id both selectors are hidden.
    if (PaintDecalList.GetCurrentID() < 0)
    {
      buttonsSelector1.SetActive(false);
      buttonsSelector2.SetActive(false);
    }
  }

  public void OnDisable()
  {
    res = 512;
  }

  protected void UpdateControlsForAttachedJoystick()
  {
    controllerButtonPrevWnd.gameObject.SetActive(haveJoystickUI);
    controllerButtonNextWnd.gameObject.SetActive(haveJoystickUI);
    buttonsSelector1.GetComponent<Renderer>().material.color = haveJoystickUI ? BaseMenu.selectorColorWithController : Color.white;
    buttonsSelector2.GetComponent<Renderer>().material.color = haveJoystickUI ? BaseMenu.selectorColorWithController : Color.white;
  }

  public void Update()
  {
    bool haveNow = ControllerInput.HaveUIInputFromJoystick();
    if (haveNow != haveJoystickUI)
    {
      haveJoystickUI = haveNow;
      UpdateControlsForAttachedJoystick();
    }

    // Button shortcuts apply only while the type-pick window doesn't have focus. Each button must
    // be active, not disabled, and have its mapped action pressed this frame.
    if (haveJoystickUI && controllerWindowTypePicks != null && !controllerWindowTypePicks.IsFocusWindow())
    {
      if (controllerButtonPrevWnd.gameObject.activeInHierarchy && !controllerButtonPrevWnd.IsDisabledIfColliderVisible() &&
        controllerButtonPrevWnd.action != ControllerInput.eAction.none && ControllerInput.GetUIActionDown(controllerButtonPrevWnd.action))
      {
        controllerButtonPrevWnd.gameObject.SendMessage("Click");
      }
      if (controllerButtonNextWnd.gameObject.activeInHierarchy && !controllerButtonNextWnd.IsDisabledIfColliderVisible() &&
        controllerButtonNextWnd.action != ControllerInput.eAction.none && ControllerInput.GetUIActionDown(controllerButtonNextWnd.action))
      {
        controllerButtonNextWnd.gameObject.SendMessage("Click");
      }
      // The unlock button is optional, hence the null check.
      if (controllerButtonUnlock != null && controllerButtonUnlock.gameObject.activeInHierarchy && !controllerButtonUnlock.IsDisabledIfColliderVisible() &&
        controllerButtonUnlock.action != ControllerInput.eAction.none && ControllerInput.GetUIActionDown(controllerButtonUnlock.action))
      {
        controllerButtonUnlock.gameObject.SendMessage("Click");
      }

      if (controllerButtonBack.gameObject.activeInHierarchy && !controllerButtonBack.IsDisabledIfColliderVisible() &&
        controllerButtonBack.action != ControllerInput.eAction.none && ControllerInput.GetUIActionDown(controllerButtonBack.action))
      {
        controllerButtonBack.gameObject.SendMessage("Click");
      }

      // OK in the colors list with a type pick selected re-sends Click to that pick, after
      // IgnoreActionClickInThisFrame is called.
      if (controllerWindowTypePicks.GetSelectedObject() != null && ControllerInput.GetUIActionOK() && controllerWindowColorsList.IsFocusWindow())
      {
        ControllerSelectionWindow.IgnoreActionClickInThisFrame();
        controllerWindowTypePicks.GetSelectedObject().SendMessage("Click");
      }
    }
  }

  /// <summary>
  /// Both getters return the same combined palette.
  /// </summary>
  public static Color[] GetListA()
  {
    return instance.fullList;
  }

  public static Color[] GetListB()
  {
    return instance.fullList;
  }

  public void OnPickButtonSelectionPrev()
  {
    OnPickButtonSelection(-1);
  }

  public void OnPickButtonSelectionNext()
  {
    OnPickButtonSelection(1);
  }

  void OnPickButtonSelection(int dir)
  {
    GameObject next = null;
    if (controllerWindowTypePicks.GetSelectedObject() != null)
    {
      // Scans for the current selection, then steps in dir, skipping null or unselectable entries,
      // and stops at either end without wrapping. Example: order A, null, C with A selected and
      // dir 1 gives C. A selection missing from the order leaves next null and nothing changes.
      for (int i = 0; i < controllerPickButtonsOrder.Length; i++)
      {
        if (controllerPickButtonsOrder[i] == controllerWindowTypePicks.GetSelectedObject())
        {
          // Get next pick color type we can select
          while (next == null)
          {
            if (dir > 0)
              i++;
            else
              i--;

            // Stop if we reach end
            if (i < 0 || i >= controllerPickButtonsOrder.Length) break;

            if (controllerPickButtonsOrder[i] != null && ControllerSelectionWindow.IsSelectableObject(controllerPickButtonsOrder[i]))
            {
              next = controllerPickButtonsOrder[i];
              break;
            }
          }          
          break;
        }
      }
    }
    else
      next = controllerWindowTypePicks.defaultFirstSelected;

    if (next != null)
    {
      controllerWindowTypePicks.SelectObject(next);

      // With a paint or decal list open, landing on a type pick also clicks it, which sets
      // PaintDecalList to that type and makes it the active pick.
      if (PaintDecalList.GetCurrentID() >= 0 && next.GetComponent<ColorTypePick>() != null)
        next.SendMessage("Click");
    }
  }

  void OnOpenSchemesSelection()
  {
    // Makes the schemes button the window's default first selection through the one-time setter.
    controllerWindowTypePicks.OneTimeChangeDefaultFirstSelected(openSelectSchemesButton);
  }
}
