/*
 * Posts an "OpenSSLSession" request to the cloud server. A reply that carries a session id sets
 * CloudSave_UserSession.session_id, sets the public modulus and exponent when they are present,
 * and has an AES key and IV generated. The other coroutines run this one first whenever encryption
 * is not yet established, and GetResult tells whether the session opened.
 */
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
    // The result is reset at the start, so a rerun that fails reports false.
    openSessionResult = false;
    WWWForm form = NewForm ("OpenSSLSession");
    WWW w = Send (form);
    yield return w;
    if (Answered (w)) {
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
    }
    w.Dispose ();
    CallOnEnd ();
  }

}
