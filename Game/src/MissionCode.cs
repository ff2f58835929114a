/*
 * On enable, shows a one-line code built from the nation, the finished mission count, the
 * campaign, that campaign's mission, the location and the country. Each value has a short letter
 * tag in front of it.
 */
using UnityEngine;

public class MissionCode : MonoBehaviour {
	private void OnEnable()
	{
		string code = string.Concat(new object[]{
				"N",
				Player.GetNation(),
				" FM",
				Player.finishedMissions,
				" C",
				MissionGenerator.campaignID,
				" M",
				MissionGenerator.missionID[MissionGenerator.campaignID],
				" L",
				MissionGenerator.locationID,
				" K",
				MissionGenerator.countryID,
		});
		this.GetComponent<TextMesh>().text = code;
	}
	
}
