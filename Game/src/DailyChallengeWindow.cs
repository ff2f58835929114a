/*
 * Displays the current daily challenge and its gold reward each time the window is enabled.
 * ClaimReward adds the gold, marks the challenge finished, saves the player and redraws the
 * window.
 */
using UnityEngine;

public class DailyChallengeWindow : MonoBehaviour {
	public TextMesh tm;
	public TextMesh tReward;
	public GameObject claimRewardButton;

	public void OnEnable()
	{
		Print();
	}

	public void Print()
	{
		claimRewardButton.SetActive(Premium.IsFinishedDC());
		tReward.gameObject.SetActive(Premium.IsActiveDC());
		if(!Premium.IsActiveDC()){
			tm.text = Trl.Get("tDailyChallengeFinished");
			// Tells components on the text object that the text was replaced.
			tm.gameObject.SendMessage("TextChanged");
			return;
		}
		
		tReward.text = Trl.Get("tReward") + ": " + Premium.GetDCReward();
		tm.text = Premium.GetDCText();
		tm.gameObject.SendMessage("TextChanged");
	}
	public void ClaimReward()
	{
		Player.AddGold(Premium.GetDCReward());
		Premium.FinishDC();
		Player.Save();
		Print();
	}
}
