/*
 * Creates and runs one-shot requests to the save server as Unity coroutines. The static
 * Instantiate makes a new GameObject, attaches the subclass that matches the request type and
 * stores the callback. The caller then runs Run as a coroutine, reads GetResult once the end
 * notice arrives, and calls Destroy. Subclasses build a POST form with NewForm, post it with Send,
 * yield on the returned WWW and check it with Answered before they read the reply text.
 * CallOnStart and CallOnEnd bracket each run, keeping isRunning in step and reporting both edges
 * to the callback.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class CloudSave_ServerCoroutine : MonoBehaviour {
  public enum CoroutineType {
    ChangePassword,
    LoadGameSave,
    Login,
    OpenSSLSession,
    SendResetPassword,
    StoreGameSave,
  }
  /// <summary>
  /// May be null, in which case every notice sent through the helpers below is skipped.
  /// </summary>
  protected CloudSave_CoroutineCallback callback = null;
  /// <summary>
  /// True only between CallOnStart and CallOnEnd, so a subclass that never calls them reports false
  /// throughout.
  /// </summary>
  protected bool isRunning = false;
  public static CloudSave_ServerCoroutine Instantiate (CoroutineType type, CloudSave_CoroutineCallback callback) {
    return Instantiate (type, callback, false);
  }
  public static CloudSave_ServerCoroutine Instantiate (CoroutineType type, CloudSave_CoroutineCallback callback, bool dontDestroyOnLoad) {
    // The object is named after the enum member, for example "LoadGameSave" for that request type.
    GameObject go = new GameObject (Enum.GetName (typeof(CoroutineType), type));
    if (dontDestroyOnLoad) {
      GameObject.DontDestroyOnLoad (go); // to create an object that persists during GameMenu and Menu scene - or has to be done manually in case of the LevelSaver component
    }
    CloudSave_ServerCoroutine comp = null;
    switch (type) {
    case CoroutineType.ChangePassword:
      comp = go.AddComponent<CloudSave_ServerCoroutine_ChangePassword>();
      break;
    case CoroutineType.LoadGameSave:
      comp = go.AddComponent<CloudSave_ServerCoroutine_LoadGameSave>();
      break;
    case CoroutineType.Login:
      comp = go.AddComponent<CloudSave_ServerCoroutine_Login>();
      break;
    case CoroutineType.OpenSSLSession:
      comp = go.AddComponent<CloudSave_ServerCoroutine_OpenSSLSession>();
      break;
    case CoroutineType.SendResetPassword:
      comp = go.AddComponent<CloudSave_ServerCoroutine_SendResetPassword>();
      break;
    case CoroutineType.StoreGameSave:
      comp = go.AddComponent<CloudSave_ServerCoroutine_StoreGameSave>();
      break;
    default:
      break;
    }
    // Reached only for a value outside the six enum members; no component is added, but the empty
    // GameObject created above remains in the scene.
    if (comp == null) {
      return null;
    }
    comp.callback = callback;
    return comp;
  }
  /// <summary>
  /// These base versions only log an error and return a placeholder, and each subclass shown
  /// overrides them.
  /// </summary>
  public virtual CoroutineType GetCoroutineType () {
    Debug.LogError ("must be implemented");
    return CoroutineType.Login;
  }
  public virtual IEnumerator Run () {
    Debug.LogError ("must be implemented");
    yield break;
  }
  public virtual bool GetResult () {
    Debug.LogError ("must be implemented");
    return false;
  }
  public void Destroy () {
    GameObject.Destroy (this.gameObject); // on next game.update
  }
  public bool IsRunning () {
    return isRunning;
  }
  protected void CallOnStart () {
    isRunning = true;
    if (callback != null)
      callback.OnStartCoroutine (this);
  }
  protected void CallOnEnd () {
    isRunning = false;
    if (callback != null)
      callback.OnEndCoroutine (this);
  }
  protected void InfoMessage (string strMsg) {
    if (callback != null)
      callback.InfoMessage (strMsg);
  }
  protected void InfoMessage (string strMsg1, string strMsg2) {
    if (callback != null)
      callback.InfoMessage (strMsg1, strMsg2);
  }
  /// <summary>
  /// These read CloudSave_GameInterface.instance, so that instance must exist before any form is
  /// built.
  /// </summary>
  protected string GetGameID () {
    return CloudSave_GameInterface.instance.GetGameID ();
  }
  protected string GetGameVersion () {
    return CloudSave_GameInterface.instance.GetGameVersion ();
  }
  protected string GetSaveName () {
    return CloudSave_GameInterface.instance.GetSaveName ();
  }
  // A request to the server: every one carries the action and the game's identity.
  protected WWWForm NewForm (string action) {
    WWWForm form = new WWWForm ();
    form.AddField ("Action", action);
    form.AddField ("Hash", CloudSave_Config.gameHashCode);
    form.AddField ("GameName", GetGameID ());
    form.AddField ("GameVersion", GetGameVersion ());
    return form;
  }
  protected WWW Send (WWWForm form) {
    // On some platforms the URL is rewritten to https before posting, and the info message fires
    // as soon as the request starts, not when it completes.
    WWW w = new WWW (CloudSave_Utils.GetUrlWithSecureProtocol(CloudSave_Config.URLtoServer), form);
    InfoMessage ("tCloudInformationSend");
    return w;
  }
  // False when the server can't be reached: the player is told and the error is logged.
  protected bool Answered (WWW w) {
    if (CloudSave_Debug.debugLog) {
      Debug.Log (w.text);
    }
    if (w.error != null) {
      InfoMessage ("tCloudServerCantBeReached");
      Debug.LogError ("Server can't be reached. Did you configure the CloudSave_Config.cs script ?\nMake sure the Server.php script is well placed, and your CloudSave_Config.cs (in game) AND CloudSave_Config.php (on server) scripts are corrects.\n" + w.error);
      return false;
    }
    return true;
  }
}
