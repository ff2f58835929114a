/*
 * Shows one currency, rebuilding the text only when the value changes.
 */
using UnityEngine;

public class CashCounter : MonoBehaviour 
{
  public eCash type;
  int cash;

  public void Start()
  {
    Print();
  }

  public void Update()
  {
    if (cash != Player.GetCash(type))
      Print();
  }

  public void Print()
  {
    cash = Player.GetCash(type);

    GetComponent<TextMesh>().text = GetFormattedValue(cash);
    if (gameObject.activeInHierarchy)
      gameObject.SendMessage("TextChanged", SendMessageOptions.DontRequireReceiver);
  }

  public static string GetFormattedValue(int val)
  {
    // Above 9999 shows thousands with one decimal: 12345 becomes "12.3" plus the kilo suffix; 9999
    // stays "9999".
    if (val > 9999) return (val / 1000.0f).ToString("0.0") + Trl.Get("tResourceValueSuffix_kilo");
    return "" + val;
  }
}
