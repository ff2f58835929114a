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
      CloudSave_ServerCoroutine openSLL = CloudSave_ServerCoroutine.Instantiate (CoroutineType.OpenSSLSession, new CloudSave_CoroutineCallback_InfoOnly (this.callback));
      yield return StartCoroutine (openSLL.Run ());
      openSLL.Destroy ();
    }
    if (CloudSave_UserSession.IsEncryptionEstablished () && !email.Equals (string.Empty)) {
      WWWForm form = new WWWForm ();
      form.AddField ("Action", "SendResetPassword");
      form.AddField ("Hash", CloudSave_Config.gameHashCode);
      form.AddField ("GameName", GetGameID ());
      form.AddField ("GameVersion", GetGameVersion ());
      form.AddField ("SID", CloudSave_UserSession.session_id);
      form.AddField ("Mail", CloudSave_Utils.AES_encrypt (email));
      WWW w = new WWW (CloudSave_Utils.GetUrlWithSecureProtocol(CloudSave_Config.URLtoServer), form);
      InfoMessage ("tCloudInformationSend");
      yield return w;
      if (CloudSave_Debug.debugLog) {
        Debug.Log (w.text);
      }
      if (w.error != null) {
        InfoMessage ("tCloudServerCantBeReached");
        Debug.LogError ("Server can't be reached. Did you configure the CloudSave_Config.cs script ?\nMake sure the Server.php script is well placed, and your CloudSave_Config.cs (in game) AND CloudSave_Config.php (on server) scripts are corrects.\n" + w.error);
      } else {
        if (w.text.Contains ("<RESET_OK>")) {
          sendResetPasswordResult = true;
        }else {
          Debug.Log (w.text);
          InfoMessage (w.text);
        }
        w.Dispose ();
      }
    }
    CallOnEnd ();
  }

}
