/*
 * Logs a player in or registers one, and in the same round trip reconciles the local save with the
 * server's copy. Run opens an encrypted session if needed and posts the credentials with the
 * device ID. On <LOGIN_OK> it copies the account details, server settings and event data in the
 * reply into the static CloudSave_UserSession fields. When InitParams received a local save for a
 * login, its salted hash is sent along, and the reply decides whether the server copy or the local
 * text becomes the save exposed by GetLoadedSave.
 */
using System;
using System.Collections;
using UnityEngine;

public class CloudSave_ServerCoroutine_Login : CloudSave_ServerCoroutine {

    protected bool register = false;
    protected string email = string.Empty;
    protected string password = string.Empty;
    protected bool newsletter = false;
    protected bool loginResult = false;
    /// <summary>
    /// If the server answers a login with only a hash equal to this text's salted hash, this text
    /// itself becomes the loaded save.
    /// </summary>
    protected string localSaveToCompare = string.Empty;
    protected bool loadSaveResult = false;
    protected string loadedSave = string.Empty;
    /// <summary>
    /// Static, so it is shared by every Login component in the process: FirstLogin=1 is sent with
    /// each attempt until one succeeds.
    /// </summary>
    protected static bool firstLogin = true;
    public void InitParams(bool _register, string _email, string _password, bool _newsletter, string _localSaveToCompare) {
        register = _register;
        email = _email;
        password = _password;
        newsletter = _newsletter;
        localSaveToCompare = _localSaveToCompare;
    }
    public override CoroutineType GetCoroutineType() {
        return CloudSave_ServerCoroutine.CoroutineType.Login;
    }
    public override bool GetResult() {
        return loginResult;
    }
    public bool GetLoadSaveResult() {
        return loadSaveResult;
    }
    public string GetLoadedSave() {
        if (!loadSaveResult)
            Debug.LogError("result is false");
        return loadedSave;
    }
    public override IEnumerator Run() {        
        CallOnStart();
        // Only loginResult is reset here; loadSaveResult and loadedSave keep whatever this
        // component held before.
        loginResult = false;
        if (!CloudSave_UserSession.IsEncryptionEstablished()) {
            CloudSave_ServerCoroutine openSession = CloudSave_ServerCoroutine.Instantiate (CoroutineType.OpenSSLSession, new CloudSave_CoroutineCallback_InfoOnly(this.callback));
            yield return StartCoroutine (openSession.Run ());
		    openSession.Destroy ();
        }
        // Without a session, an email or a password, nothing is posted and the result stays false.
        if (CloudSave_UserSession.IsEncryptionEstablished () && !email.Equals (string.Empty) && !password.Equals (string.Empty)) {
            // One form serves both actions: only registration adds the newsletter field, and only
            // a login with a non-empty local save adds the save name and hash.
            WWWForm form = NewForm (!register ? "Login" : "Register");
            form.AddField ("SID", CloudSave_UserSession.session_id);
            form.AddField ("Mail", CloudSave_Utils.AES_encrypt (email));
            form.AddField("Password", CloudSave_Utils.AES_encrypt(password, true));
            if (register)
                form.AddField ("Newsletter", newsletter ? 1 : 0);
            form.AddField ("DeviceId", SystemInfo.deviceUniqueIdentifier);
            if (firstLogin) {
                form.AddField ("FirstLogin", "1");
            }
			string localMD5 = string.Empty;
			if (!register && this.localSaveToCompare.Length > 0) {
			  localMD5 = CloudSave_Utils.MD5_encryptWithSalt (this.localSaveToCompare);
              form.AddField ("SaveName", GetSaveName ());
              form.AddField ("DataMD5", localMD5);
			}
            WWW w = Send (form);
            yield return w;
            if (Answered (w)) {
                if (w.text.Contains ("<LOGIN_OK>")) {
                    this.loginResult = true;
                    firstLogin = false;
				    string serverMD5;
				    // localMD5 is non-empty only when a hash was sent, so save data in a reply to
				    // a registration or a login without a local save is not read.
				    if (localMD5.Length > 0) {
					  if (w.text.Contains ("<SAVE_DATA>")) {
				        this.loadSaveResult = CloudSave_ServerCoroutine_LoadGameSave.ParseSaveFromServer(w.text, out this.loadedSave);
					  } else if (w.text.Contains ("<DATA_MD5>")) {
                        // serverMD5 will equal to local copy if it was saved 
					    if (CloudSave_ServerCoroutine_LoadGameSave.ParseSaveMD5FromServer(w.text, out serverMD5)) {
						  // Equal hashes mean the server holds the same save, so the local text is
						  // used as the loaded save without a download.
						  if (serverMD5 == localMD5) {
							loadSaveResult = true;
						    this.loadedSave = this.localSaveToCompare;
						  } else {
						    Debug.LogError ("server replied only md5 -should be the same as local");
						  }
					    }
					  } else {
					    Debug.LogError ("server should reply with save / saveMD5");
					  }
				    }
                    int iTemp;
                    // Each value runs up to the first '>' after its tag, so "<MIN_SAVE_DELAY=5>"
                    // sets the delay to 5. A missing tag leaves the session field unchanged, and a
                    // non-numeric value makes int.Parse throw.
                    if (CloudSave_Utils.GetIntValueOfTag (w.text, "<MIN_SAVE_DELAY=", out iTemp))
                        CloudSave_UserSession.minimumDelayBetweenSavesInMinutes = iTemp;
                    if (CloudSave_Utils.GetIntValueOfTag (w.text, "<EVERY_ENTER_LOGINS=", out iTemp))
                        CloudSave_UserSession.everyCloudEnterLoginsToServer = (iTemp > 0);
                    if (CloudSave_Utils.GetIntValueOfTag (w.text, "<ACCOUNT_ID=", out iTemp))
                        CloudSave_UserSession.logged_account_id = (uint)iTemp;
                    if (CloudSave_Utils.GetIntValueOfTag (w.text, "<NEWSLETTER=", out iTemp))
                        CloudSave_UserSession.newsletter_agree = (iTemp != 0);
					string tmpStr;                
                    // The player name arrives Base64-encoded and is decoded to UTF-8, while the
                    // clan tag below is stored as received.
                    if (CloudSave_Utils.GetValueOfTag (w.text, "<PLAYER_NAME=", out tmpStr)) 
						CloudSave_UserSession.logged_player_name = CloudSave_Utils.DecodeBase64 (tmpStr);
                    if (CloudSave_Utils.GetIntValueOfTag (w.text, "<CLAN_ID=", out iTemp))
                        CloudSave_UserSession.logged_clan_id = (uint)iTemp;
                    if (CloudSave_Utils.GetValueOfTag (w.text, "<CLAN_TAG=", out tmpStr))
                        CloudSave_UserSession.logged_clan_tag = tmpStr;					
                    if (CloudSave_Utils.GetValueInsideTag (w.text, "ADD_SKU_ITEMS", out tmpStr))
                        CloudSave_UserSession.add_sku_items = tmpStr;
                    if (CloudSave_Utils.GetValueInsideTag (w.text, "ADD_PLAYER_GIFTS", out tmpStr))
                        CloudSave_UserSession.add_player_gifts = tmpStr;
                    if (CloudSave_Utils.GetValueInsideTag (w.text, "TOURNAMENT", out tmpStr)) {
                        CloudSave_UserSession.active_tournament_info = "<TOURNAMENT>" + tmpStr + "</TOURNAMENT>"; // tag deleted -> re-add it;
                        // The current and the saved tournament fields receive the same text, so
                        // they are equal right after each login.
                        CloudSave_UserSession.active_tournament_info_saved = CloudSave_UserSession.active_tournament_info;
                    }
                    if (CloudSave_Utils.GetValueInsideTag(w.text, "CHALLANGE", out tmpStr)) 
                        CloudSave_UserSession.active_challangesOfTheDay_info = tmpStr;
                    
                } else {
                    Debug.Log (w.text);
                    InfoMessage (w.text);
                }
            }
            w.Dispose();
        }
        CallOnEnd();
    }
}
