/*
 * Every 1.213 seconds copies the button-alpha setting to a global shader float, so a change shows
 * after up to that delay.
 */
using UnityEngine;
using System.Collections;

public class ButtonsAlpha : MonoBehaviour
{
  public void Start()
  {
    StartCoroutine(Idle());
  }

  public IEnumerator Idle()
  {
    while (true)
    {
      yield return new WaitForSeconds(1.213f);
      Shader.SetGlobalFloat("_buttonAlpha", MUI_data.GetFloat(eSlider.buttonAlpha));
    }
  }
}
