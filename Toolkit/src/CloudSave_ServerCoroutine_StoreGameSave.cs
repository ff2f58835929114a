/*
 * Uploads a game save text to the cloud for the logged-in user. InitParams stores the text, and
 * GetSavingGame returns it. As with the other requests, a missing encrypted session is opened
 * first by an inline OpenSSLSession run. The mail, the password and the data are AES-encrypted and
 * sent together with the session id and the save name.
 */
using System;
using System.Collections;
using UnityEngine;

public class CloudSave_ServerCoroutine_StoreGameSave : CloudSave_ServerCoroutine {
  protected string savingGame = string.Empty;
  protected bool storeSaveResult = false;
  public void InitParams (string _savingGame) {
    savingGame = _savingGame;
  }
  public string GetSavingGame () {
    return savingGame;
  }
  public override CoroutineType GetCoroutineType() {
    return CloudSave_ServerCoroutine.CoroutineType.StoreGameSave;
  }
  public override bool GetResult() {
    return storeSaveResult;
  }
  public override IEnumerator Run () {
    CallOnStart ();
    storeSaveResult = false;
    if (!CloudSave_UserSession.IsEncryptionEstablished()) {
      CloudSave_ServerCoroutine openSession = CloudSave_ServerCoroutine.Instantiate (CoroutineType.OpenSSLSession, new CloudSave_CoroutineCallback_InfoOnly (this.callback));
      yield return StartCoroutine (openSession.Run ());
      openSession.Destroy ();
    }
    // The request is sent only with both an open session and a logged-in user; otherwise Run ends
    // at once with the result false.
    if (CloudSave_UserSession.IsEncryptionEstablished () && CloudSave_UserSession.IsLoggedIn ()) {
      WWWForm form = NewForm ("StoreGameSave");
      form.AddField ("SID", CloudSave_UserSession.session_id);
      form.AddField ("Mail", CloudSave_Utils.AES_encrypt (CloudSave_UserSession.logged_email));
      form.AddField ("Password", CloudSave_Utils.AES_encrypt (CloudSave_UserSession.logged_password, true));
      form.AddField ("SaveName", GetSaveName ());
      form.AddField ("Data", CloudSave_Utils.AES_encrypt (savingGame));
      // A salted MD5 of the unencrypted save text is sent next to the encrypted copy.
      form.AddField ("DataMD5", CloudSave_Utils.MD5_encryptWithSalt (savingGame));
      WWW w = Send (form);
      yield return w;
      if (Answered (w)) {
        // Success needs <STORE_OK> in the reply; any other answer is logged and passed to
        // InfoMessage.
        if (w.text.Contains ("<STORE_OK>")) {
          storeSaveResult = true;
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
