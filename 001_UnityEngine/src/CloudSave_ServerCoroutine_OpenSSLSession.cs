using System;
using System.Collections;
using UnityEngine;

public class CloudSave_ServerCoroutine_OpenSSLSession : CloudSave_ServerCoroutine {
  protected bool openSessionResult = false;
  public override CoroutineType GetCoroutineType() {
    return CloudSave_ServerCoroutine.CoroutineType.OpenSSLSession;
  }
  public override bool GetResult() {
    return openSessionResult;
  }
  public override IEnumerator Run () {
    CallOnStart ();
    openSessionResult = false;
    WWWForm form = new WWWForm ();
    form.AddField ("Action", "OpenSSLSession");
    form.AddField ("Hash", CloudSave_Config.gameHashCode);
    form.AddField ("GameName", GetGameID ());
    form.AddField ("GameVersion", GetGameVersion ());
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
      string tmpStr;
      if (CloudSave_Utils.GetValueOfTag (w.text, "<SESSION_ID=", out tmpStr)) {
        CloudSave_UserSession.session_id = tmpStr;
        if (CloudSave_Utils.GetValueOfTag (w.text, "<PUBLIC_MODULUS=", out tmpStr))
          CloudSave_UserSession.publicModulus = tmpStr;
        if (CloudSave_Utils.GetValueOfTag (w.text, "<PUBLIC_EXPONENT=", out tmpStr))
          CloudSave_UserSession.publicExponent = tmpStr;
        CloudSave_Utils.generateAESkeyAndIV ();
        openSessionResult = true;
      }else {
        Debug.Log (w.text);
        InfoMessage (w.text);
      }
      w.Dispose ();
    }
    CallOnEnd ();
  }

}
