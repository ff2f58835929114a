/*
 * Changes the logged-in player's password on the server. If no encrypted session exists, Run first
 * completes a nested OpenSSLSession coroutine. It then posts the session ID, the stored email and
 * MD5 hashes of both passwords, and GetResult becomes true only when the reply contains
 * <CHANGE_OK>.
 */
using System;
using System.Collections;
using UnityEngine;

public class CloudSave_ServerCoroutine_ChangePassword : CloudSave_ServerCoroutine {
  protected string oldPassword = string.Empty;
  protected string newPassword = string.Empty;
  protected bool changePasswordResult = false;
  /// <summary>
  /// Must be called before Run; if either password is empty, Run posts nothing and the result stays
  /// false.
  /// </summary>
  public void InitParams (string _oldPassword, string _newPassword) {
    oldPassword = _oldPassword;
    newPassword = _newPassword;
  }
  public override CoroutineType GetCoroutineType() {
    return CloudSave_ServerCoroutine.CoroutineType.ChangePassword;
  }
  public override bool GetResult() {
    return changePasswordResult;
  }
  public override IEnumerator Run () {
    CallOnStart ();
    changePasswordResult = false;
    if (!CloudSave_UserSession.IsEncryptionEstablished()) {
      CloudSave_ServerCoroutine openSession = CloudSave_ServerCoroutine.Instantiate (CoroutineType.OpenSSLSession, new CloudSave_CoroutineCallback_InfoOnly (callback));
      // The nested session coroutine runs to its end before this one continues, and its GameObject
      // is destroyed right after.
      yield return StartCoroutine (openSession.Run ());
      openSession.Destroy ();
    }
    if (CloudSave_UserSession.IsEncryptionEstablished() && CloudSave_UserSession.IsLoggedIn () && !oldPassword.Equals (string.Empty) && !newPassword.Equals (string.Empty)) {
      WWWForm form = NewForm ("ChangePassword");
      form.AddField ("SID", CloudSave_UserSession.session_id);
      form.AddField ("Mail", CloudSave_Utils.AES_encrypt (CloudSave_UserSession.logged_email));
      // Passing true replaces the password with its MD5 digest first, so only a hash of it goes
      // into the form.
      form.AddField ("Password", CloudSave_Utils.AES_encrypt (oldPassword, true));
      form.AddField ("NewPassword", CloudSave_Utils.AES_encrypt (newPassword, true));
      WWW w = Send (form);
      yield return w;
      if (Answered (w)) {
        if (w.text.Contains ("<CHANGE_OK>")) {
          changePasswordResult = true;
        }else {
          // Any other reply, such as an error tag, is logged and shown to the player unchanged.
          Debug.Log (w.text);
          InfoMessage (w.text);
        }
      }
      w.Dispose ();
    }
    CallOnEnd ();
  }

}
