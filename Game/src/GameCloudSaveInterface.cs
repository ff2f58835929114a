using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// What the cloud save asks of the game. The exported save is a JSON object: "nation" (the chosen
/// one) and "saves" (nation number to that nation's Player save text).
/// </summary>
public class GameCloudSaveInterface : CloudSave_GameInterface
{
	public string gameID = "WW2Bomber";
	public string gameVersion = "1.0";
	public string menuScene = "menu";
	/// <summary>
	/// Name of the menu scene's object whose text shows the cloud status.
	/// </summary>
	public string statusLineName = "CloudStatusLine";

	public override string TranslateText(string trl)
	{
		return Trl.Get(trl);
	}

	public override string GetGameID()
	{
		return gameID;
	}

	public override string GetGameVersion()
	{
		return gameVersion;
	}

	public override void BackToMainMenuScene()
	{
		SceneManager.LoadScene(menuScene);
	}

	/// <summary>
	/// The cloud account the local saves came from; 0 before any import.
	/// </summary>
	public override uint GetSaveCloudUserId()
	{
		return (uint)SaveWrapper.GetInt("cloudUserId", 0);
	}

	public override string GetSaveName()
	{
		return "game";
	}

	public override string ExportGameSave()
	{
		Player.Save();
		JsonObject saves = new JsonObject();
		for(int n = 0; n < (int)eNation.num; n++)
			if(SaveWrapper.HasKey(Player.saveKey + n))
				saves["" + n] = SaveWrapper.GetString(Player.saveKey + n);
		JsonObject o = new JsonObject();
		o["nation"] = Player.GetNation();
		o["saves"] = saves;
		return o.ToJsonString();
	}

	public override void ImportGameSave(string cloudSave)
	{
		JsonObject o = JsonNode.Parse(cloudSave).AsObject();
		JsonObject saves = o["saves"].AsObject();
		for(int n = 0; n < (int)eNation.num; n++) {
			if(saves.ContainsKey("" + n))
				SaveWrapper.SetString(Player.saveKey + n, (string)saves["" + n]);
			else
				SaveWrapper.DeleteKey(Player.saveKey + n);
		}
		SaveWrapper.SetInt("cloudUserId", (int)CloudSave_UserSession.logged_account_id);
		SaveWrapper.Save();
		Player.SetNation((int)o["nation"]);
	}

	public override void DeleteLocalSaveOnRegister()
	{
		for(int n = 0; n < (int)eNation.num; n++)
			SaveWrapper.DeleteKey(Player.saveKey + n);
		SaveWrapper.DeleteKey("cloudUserId");
		SaveWrapper.Save();
		Player.Load();
	}

	public override string GetSavePreviewLabels()
	{
		return Trl.Get("tCloudSavePreviewLabels");
	}

	/// <summary>
	/// One line per nation with a save: its finished missions.
	/// </summary>
	public override string GetSavePreview(string save)
	{
		int[] m = GetFinishedMissions(save);
		string s = "";
		for(int n = 0; n < m.Length; n++)
			if(m[n] >= 0)
				s += Trl.GetFormat("tCloudSavePreviewNation", Trl.Get("tNation_" + n), m[n]) + "\n";
		return s;
	}

	/// <summary>
	/// Finished missions per nation, -1 where the save has none; an empty save has none at all.
	/// </summary>
	int[] GetFinishedMissions(string save)
	{
		int[] m = new int[(int)eNation.num];
		JsonObject saves = save.Trim().Length > 0 ? JsonNode.Parse(save)["saves"].AsObject() : new JsonObject();
		for(int n = 0; n < m.Length; n++)
			m[n] = saves.ContainsKey("" + n) ? (int)JsonNode.Parse((string)saves["" + n])["finishedMissions"] : -1;
		return m;
	}

	/// <summary>
	/// Better when save1 is ahead in some nation and behind in none, Worse the other way round,
	/// Conflict when each is ahead somewhere.
	/// </summary>
	public override CompareSaveResult CompareSave(string save1, string save2)
	{
		int[] m1 = GetFinishedMissions(save1);
		int[] m2 = GetFinishedMissions(save2);
		bool ahead = false, behind = false;
		for(int n = 0; n < m1.Length; n++) {
			ahead |= m1[n] > m2[n];
			behind |= m1[n] < m2[n];
		}
		if(ahead && behind)
			return CompareSaveResult.Conflict;
		if(ahead)
			return CompareSaveResult.Better;
		if(behind)
			return CompareSaveResult.Worse;
		return CompareSaveResult.Equal;
	}

	/// <summary>
	/// Not during a mission.
	/// </summary>
	public override bool CanSendChangedLocalSaveInCurrentLevel()
	{
		return !Mission.on;
	}

	public override GameObject GetCloudStatusLineObject()
	{
		return GameObject.Find(statusLineName);
	}

	public override bool ShowCloudSavesConflictMessageBox()
	{
		if(MessageBox.instance == null)
			return false;
		MessageBox.Show(Trl.Get("tCloudMessageSavesConflict"));
		return true;
	}

	public override void OnShowCloudScreens()
	{
		// The cloud screens are their own scene; the game has nothing to hide.
	}
}
