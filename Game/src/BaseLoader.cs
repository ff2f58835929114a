/*
 * Waits one frame, then loads nation selection if no mission is finished; otherwise shows a
 * full-screen ad and loads the base scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class BaseLoader : MonoBehaviour
{
  public void Start()
  {
    StartCoroutine(StartYielded());
  }

  public IEnumerator StartYielded()
  {
    yield return null;
    if (Player.finishedMissions == 0)
    {
      SceneManager.LoadScene("chooseNation");
      yield break;
    }
    AdsManager.ShowFullScreenAd();
    SceneManager.LoadScene("base");
  }
}
