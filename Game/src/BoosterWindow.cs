/*
 * On each enable, fills name, description and icon for the booster last stored in Tokens.booster,
 * which BoosterTag.Click sets.
 */
using UnityEngine;

public class BoosterWindow : MonoBehaviour
{
  public Renderer icon;
  public TextMesh tm;
  public TextMesh tmD;

  public void OnEnable()
  {
    Print();
  }


  public void Print()
  {
    tm.text = Premium.GetBoosterName((int)Tokens.booster);
    tm.gameObject.SendMessage("TextChanged");
    tmD.text = Premium.GetBoosterDescription((int)Tokens.booster, true);
    tmD.gameObject.SendMessage("TextChanged");
    icon.material = Premium.GetBoosterMaterial((int)Tokens.booster);
  }
}
