/*
 * Fetches the player's cloud save and checks it against a hash. Run makes sure an encrypted
 * session exists and the player is logged in, then posts the stored credentials and the save name.
 * A reply holding <SAVE_DATA> goes to ParseSaveFromServer, whose outcome and text GetResult and
 * GetResultLoadedSave expose. The two static parsers are also called by the login coroutine, whose
 * reply can carry the same tags.
 */
using System;
using System.Collections;
using UnityEngine;

public class CloudSave_ServerCoroutine_LoadGameSave : CloudSave_ServerCoroutine {
  protected bool loadSaveResult = false;
  protected string loadedSave = string.Empty;
  public override CoroutineType GetCoroutineType() {
    return CloudSave_ServerCoroutine.CoroutineType.LoadGameSave;
  }
  public override bool GetResult() {
    return loadSaveResult;
  }
  public string GetResultLoadedSave() {
    if (!loadSaveResult)
      Debug.LogError ("result is false");
    return loadedSave;
  }
  /// <summary>
  /// Returns false only when the opening tag is absent or has no closing tag after it; otherwise it
  /// returns true, even when the hash check empties the save. For
  /// "&lt;SAVE_DATA&gt;abc&lt;/SAVE_DATA&gt;", oStart moves from 0 to 11, the closing tag is found
  /// at 14, and the 3 characters "abc" are taken.
  /// </summary>
  public static bool ParseSaveFromServer (string text, out string outSave) {
    outSave = string.Empty;
    string oTag = "<SAVE_DATA>";
    string cTag = "</SAVE_DATA>";
    int oStart = text.IndexOf (oTag);
    if (oStart < 0)
      return false;
    oStart += oTag.Length;
    int cStart = text.IndexOf (cTag, oStart);
    if (cStart < 0) {
      Debug.LogError ("server save - " + cTag + " missing" + text);
      return false;
    }		
    outSave = text.Substring (oStart, cStart - oStart);
    if (outSave.Length > 0)
      outSave = CloudSave_Utils.AES_decrypt (outSave);
	string serverMd5; // we cant compare hashed strings on server because we don't know the salt (kept for more safety in web version)
	// If the reply has no <DATA_MD5>, serverMd5 stays empty, so any non-empty save fails the
	// comparison and is reset; the local hash is taken over the decrypted text with the configured
	// salt.
	ParseSaveMD5FromServer (text, out serverMd5);
	string localMD5 = CloudSave_Utils.MD5_encryptWithSalt (outSave);
	// An empty save skips both decryption and this check, and it is returned as a valid empty
	// result.
	if (outSave.Length > 0 && serverMd5 != localMD5) {
	  Debug.LogError ("Invalid md5 of loaded save - resetting save");
	  outSave = string.Empty;
	}
    return true;
  }
  public static bool ParseSaveMD5FromServer (string text, out string outMD5) {
    outMD5 = string.Empty;
    string oTag = "<DATA_MD5>";
    string cTag = "</DATA_MD5>";
    int oStart = text.IndexOf (oTag);
    if (oStart < 0)
      return false;
    oStart += oTag.Length;
    int cStart = text.IndexOf (cTag, oStart);
    if (cStart < 0) {
      Debug.LogError ("server save - " + cTag + " missing" + text);
      return false;
    }		
    outMD5 = text.Substring (oStart, cStart - oStart);
    return true;
  }
  public override IEnumerator Run () {
    CallOnStart ();
    // Both outputs are reset, so a failed or skipped run never exposes data from an earlier run of
    // this component.
    this.loadedSave = string.Empty;
    loadSaveResult = false;
    if (!CloudSave_UserSession.IsEncryptionEstablished()) {
      CloudSave_ServerCoroutine openSession = CloudSave_ServerCoroutine.Instantiate (CoroutineType.OpenSSLSession, new CloudSave_CoroutineCallback_InfoOnly (this.callback));
      yield return StartCoroutine (openSession.Run ());
      openSession.Destroy ();
    }
    if (CloudSave_UserSession.IsEncryptionEstablished () && CloudSave_UserSession.IsLoggedIn ()) {
      WWWForm form = NewForm ("LoadGameSave");
      form.AddField ("SID", CloudSave_UserSession.session_id);
      form.AddField ("Mail", CloudSave_Utils.AES_encrypt (CloudSave_UserSession.logged_email));
      form.AddField ("Password", CloudSave_Utils.AES_encrypt (CloudSave_UserSession.logged_password, true));
      form.AddField ("SaveName", GetSaveName ());

      WWW w = Send (form);
      yield return w;
      if (Answered (w)) {
        if (w.text.Contains ("<SAVE_DATA>")) {
          loadSaveResult = ParseSaveFromServer(w.text, out this.loadedSave);
        }else {
          Debug.Log (w.text);
          InfoMessage (w.text);
        }
      }
      w.Dispose ();
    }
    CallOnEnd ();
  }

}
