/*
 * Asks the cloud server to send a password reset for the given email. InitParams must set the
 * email before Run. When there is no encrypted session yet, Run opens one by running an
 * OpenSSLSession coroutine inline, which shares this coroutine's callback for info messages only,
 * and then destroys it.
 */
using System;
using System.Collections;
using UnityEngine;

public class CloudSave_ServerCoroutine_SendResetPassword : CloudSave_ServerCoroutine {
  protected string email = string.Empty;
  protected bool sendResetPasswordResult = false;
  public void InitParams (string _email) {
    email = _email;
  }
  public override CoroutineType GetCoroutineType() {
    return CloudSave_ServerCoroutine.CoroutineType.SendResetPassword;
  }
  public override bool GetResult() {
    return sendResetPasswordResult;
  }
  public override IEnumerator Run () {
    CallOnStart ();
    sendResetPasswordResult = false;
    if (!CloudSave_UserSession.IsEncryptionEstablished()) {
      CloudSave_ServerCoroutine openSession = CloudSave_ServerCoroutine.Instantiate (CoroutineType.OpenSSLSession, new CloudSave_CoroutineCallback_InfoOnly (this.callback));
      yield return StartCoroutine (openSession.Run ());
      openSession.Destroy ();
    }
    // If the session could not be opened or the email is empty, no request is sent and the result
    // stays false.
    if (CloudSave_UserSession.IsEncryptionEstablished () && !email.Equals (string.Empty)) {
      WWWForm form = NewForm ("SendResetPassword");
      form.AddField ("SID", CloudSave_UserSession.session_id);
      // The email is AES-encrypted before it is sent, next to the plain session id.
      form.AddField ("Mail", CloudSave_Utils.AES_encrypt (email));
      WWW w = Send (form);
      yield return w;
      if (Answered (w)) {
        // Only a reply that contains <RESET_OK> counts as success; any other reply text is logged
        // and shown.
        if (w.text.Contains ("<RESET_OK>")) {
          sendResetPasswordResult = true;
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
