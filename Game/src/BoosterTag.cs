/*
 * Polls every frame whether the player has this booster and shows or hides its icon and
 * remaining-time text; clicking stores the booster in Tokens for BoosterWindow.
 */
using UnityEngine;

public class BoosterTag : MonoBehaviour
{
  public eBooster booster;
  public Renderer icon;
  public TextMesh tm;
  protected bool visible;

  public void Start()
  {
    Hide();
    icon.material = Premium.GetBoosterMaterial((int)booster);
  }

  public void OnEnable()
  {
    if (visible)
      UpdateTime();
  }

  public void Update()
  {
    Check();
  }

  public void Check()
  {
    if (Premium.HasBooster((int)booster))
      Show();
    else
      Hide();
  }

  public void Hide()
  {
    icon.gameObject.SetActive(false);
    tm.gameObject.SetActive(false);
    visible = false;
  }

  public void Show()
  {
    // Already shown, so the time text is refreshed only on show and on re-enable.
    if (tm.gameObject.activeInHierarchy) return;

    icon.gameObject.SetActive(true);
    tm.gameObject.SetActive(true);
    UpdateTime();
    visible = true;
  }

  void UpdateTime()
  {
    tm.text = Premium.GetBoosterTimeText(booster, false);
    tm.gameObject.SendMessage("TextChanged", SendMessageOptions.DontRequireReceiver);
  }

  public void Click()
  {
    Tokens.booster = booster;
  }
}
