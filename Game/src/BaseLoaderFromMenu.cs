/*
 * Runs the first-launch intro. With no finished missions, it writes the nation's translated intro
 * text to every text mesh and plays the radio intro for three radio languages. It then sends
 * InitFirstMission and reveals the start button, whose StartNow loads the mission scene. Otherwise
 * it loads the base scene at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class BaseLoaderFromMenu : MonoBehaviour
{
  public TextMesh[] tm;
  public GameObject startButton;
  public GameObject hint;
  /// <summary>
  /// Indexed by Player.GetNation(), so entries follow the nation order; each name also forms the
  /// translation key "t_" + name.
  /// </summary>
  public static string[] intro = new string[] { "IntroUS", "IntroEN", "IntroRUS", "IntroGER", "IntroJAP" };

  public void Awake()
  {
    startButton.SetActive(false);
    tm[0].gameObject.SetActive(false);
  }

  public void Start()
  {
    foreach (var t in tm)
    {
      if (t != null)
        t.text = string.Empty;
    }

    if (Player.finishedMissions == 0)
      StartCoroutine(StartFirstMission());
    else
      SceneManager.LoadScene("base");
  }

  public IEnumerator StartFirstMission()
  {
    MUI_data.Set(eSlider.fsaa, false);
    MUI_data.Set(eSlider.music, false);
    MUI_data.Set(eSlider.sound, true);

    var str = Trl.Get("t_" + intro[Player.GetNation()]);

    tm[0].gameObject.SetActive(true);
    for (int i = 0; i < tm.Length; i++)
      if (tm[i] != null) tm[i].text = str;

    yield return new WaitForSeconds(1.5f);

    if (Radio.GetRadioDir() == "EN" || Radio.GetRadioDir() == "RU" || Radio.GetRadioDir() == "DE")
    {      
      Radio.MessageI(intro[Player.GetNation()]);
      yield return new WaitForSeconds(1.5f);
    }
      
    gameObject.SendMessage("InitFirstMission");
    startButton.SetActive(true);
    MUI_data.Save();
  }

  public void StartNow()
  {
    SceneManager.LoadScene("mission");
  }
}
