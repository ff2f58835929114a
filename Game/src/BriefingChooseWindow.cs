/*
 * Picks the campaign or offers the mission-type choice when the briefing opens. The first three
 * missions and every seventh mission skip the choice: the campaign is set and the next window
 * opens at once. Otherwise rewards and the premium button are shown, and SetMissionType passes the
 * chosen type to MissionGenerator and moves on.
 */
using UnityEngine;

public class BriefingChooseWindow : MonoBehaviour
{
  public GameObject nextWindow;
  public GameObject premiumButton;
  public GameObject premiumInfo;
  public TextMesh[] missionTypeRewards;
  public TextMesh textLabelPremium;

  public GameObject[] testCountryButtons;
  public GameObject[] testLocationButtons;

  void OnEnable()
  {
    if (Platform.paidGame)
    {
      textLabelPremium.text = Trl.Get("tPremiumMission_paid");
      textLabelPremium.gameObject.SendMessage("TextChanged");
    }

    // Zero finished missions lands here, not in the modulo branch, though 0 % 7 is also 0.
    if (Player.finishedMissions < 3)
    {
      MissionGenerator.SetCampaign(0);
      nextWindow.SetActive(true);
      gameObject.SetActive(false);
    }
    else
    if (Player.finishedMissions % 7 == 0)
    {
      MissionGenerator.SetCampaign(1);
      nextWindow.SetActive(true);
      gameObject.SetActive(false);
    }
    else
    {
      for (int i = 0; i < missionTypeRewards.Length; i++)
        if (missionTypeRewards[i] != null)
          missionTypeRewards[i].text = "+" + MissionGenerator.GetCampaignTypeExtraReward(i);

      // Premium button when a premium mission is available or premium mode is on, info panel
      // otherwise.
      var t = Premium.IsPremiumMissionAvailable() | Premium.IsPremiumMode();
      premiumButton.SetActive(t);
      premiumInfo.SetActive(!t);

      HideTestCountryButtons();
      HideTestLocationButtons();
    }
  }

  void HideTestCountryButtons()
  {
    for (int i = 0; i < testCountryButtons.Length; i++)
    {
      testCountryButtons[i].SetActive(false);
    }
  }

  void FillTestCountryButtons()
  {
  }

  void HideTestLocationButtons()
  {
    for (int i = 0; i < testLocationButtons.Length; i++)
    {
      testLocationButtons[i].SetActive(false);
    }
  }

  void FillTestLocationButtons()
  {
  }

  void SetMissionType(int type)
  {
    MissionGenerator.instance.SetMissionType(type);
    gameObject.SetActive(false);
    nextWindow.SetActive(true);
  }

  void SetTestMissionCountry(int idx)
  {
  }

  void SetTestMissionLocation(int idx)
  {
  }
}
