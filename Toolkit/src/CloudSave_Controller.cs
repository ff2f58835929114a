/*
 * Runs a cloud-save account flow as one persistent controller that decides, on each fresh start of
 * its screens, whether to log in silently, show a first info screen, a login or register choice,
 * or the account menu. Screens are switched only through ShowScreen, and the screen buttons call
 * back into the On_ handlers here. Background login and store requests run as server coroutines
 * that report back through OnEndCoroutine, and Update abandons either one after its timeout in
 * CloudSave_Config. A received cloud save is compared with the exported local save to import it,
 * raise a conflict, or upload the local save, with uploads spaced by lastStoreTime. Login data and
 * flags persist in ObscuredPrefs, session data lives in CloudSave_UserSession, and status text
 * goes to an object that is fetched again after every scene load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class CloudSave_Controller : MonoBehaviour, CloudSave_CoroutineCallback
{
    /// <summary>
    /// Stored login info counts as valid only when both this email key and the password key hold
    /// non-empty strings.
    /// </summary>
    public const string prefsKeyEmail = "CloudSave_email";

    public const string prefsKeyPassword = "CloudSave_password";

    public const string prefsKeyRememberPassword = "CloudSave_rememberpassword";

    /// <summary>
    /// Only the presence of this key is tested: logout sets it, and a successful login deletes it.
    /// </summary>
    public const string prefsKeyNoAutologinNextTime = "CloudSave_noAutoLoginNextTime";

    /// <summary>
    /// Holds the moment of the first run in the sortable "s" format, written once when the key is
    /// absent or empty and parsed back with DateTime.Parse.
    /// </summary>
    public const string prefsKeyFirstTime = "CloudSave_FirstTime";

    /// <summary>
    /// Only the first StartFirstScreen call in the process runs the first-time and auto-login
    /// checks; later calls go straight to choosing a screen.
    /// </summary>
    protected static bool firstRun = true;

    protected static CloudSave_Controller instance;

    /// <summary>
    /// Screen references come from the scene; a duplicate controller in a reloaded scene copies its
    /// own references into the surviving instance.
    /// </summary>
    public CloudSave_Screen_CloudInfo cloudInfoScreen;

    public CloudSave_Screen_SelectLoginOrRegister selectLoginOrRegisterScreen;

    public CloudSave_Screen_Login loginScreen;

    public CloudSave_Screen_Login autoLoginScreen;

    public CloudSave_Screen_Menu menuScreen;

    public CloudSave_Screen_ChangePassword changePasswordScreen;

    public CloudSave_Screen_ResetPassword resetPasswordScreen;

    public CloudSave_Screen_Message messageScreen;

    protected string lastStoredLocalSave = String.Empty;

    /// <summary>
    /// Non-null while a background login is pending; IsLoggingIn reports this, and it is cleared on
    /// completion or timeout.
    /// </summary>
    protected CloudSave_ServerCoroutine_Login backgroundLoginCoroutine = null;

    /// <summary>
    /// Start time in Time.time seconds, measured against CloudSave_Config.backgroundLoginTimeout in
    /// Update.
    /// </summary>
    protected float backgroundLoginStartTime = 0.0f;

    protected CloudSave_ServerCoroutine_StoreGameSave backgroundStoreCoroutine = null;

    protected float backgroundStoreStartTime = 0.0f;

    protected bool destroyingUnwantedThis = false;

    protected bool startFirstScreen = false;

    /// <summary>
    /// True when the login screen was reached by the first-visit path; a login then returns to the
    /// main menu instead of the account menu, and a save conflict is shown later.
    /// </summary>
    protected bool manualFirstLoginScreen = false;

    /// <summary>
    /// Consumed by the next Update, which shows the conflict message box.
    /// </summary>
    protected bool showConflictMessageAfterLoadLevel = false;

    /// <summary>
    /// ShowScreen deactivates this before activating the next screen.
    /// </summary>
    protected CloudSave_Screen currentScreen = null;

    /// <summary>
    /// Refreshed after each scene load; while it is null, InfoMessage changes nothing.
    /// </summary>
    protected GameObject statusLineObject = null;

    // time when Save to Cloud was last made, is used because Save to Cloud requests cannot be made too often to server
    protected DateTime lastStoreTime;

    /// <summary>
    /// While false, TrySendChangedLocalSave skips the minimum-delay check.
    /// </summary>
    protected bool lastStoreTimeValid = false;

    public static CloudSave_Controller Instance
    {
        // AddComponent runs Awake at once, so instance is already set when the getter returns. A
        // new object has no screens assigned, so the StartFirstScreen call from Awake stops at its
        // loginScreen check.
        get {
            if (instance == null) {
                GameObject obj = new GameObject("CloudSave_Controller");
                obj.AddComponent<CloudSave_Controller>();

                // when instance is created CloudSave_Controller.Awake calls StartFirstScreen immediately
            }

            return instance;
        }
    }

    /// <summary>
    /// Does nothing when no controller exists; otherwise the next TrySendChangedLocalSave may send
    /// without waiting for the minimum delay.
    /// </summary>
    public static void ResetLastSendTime()
    {
        if (instance != null)
            instance.lastStoreTimeValid = false;
    }

    public void SetLastStoreTime()
    {
        lastStoreTime = DateTime.Now;
        lastStoreTimeValid = true;
    }

    void Awake()
    {
        // The duplicate subscribes here too; its OnDestroy unsubscribes it, and
        // destroyingUnwantedThis keeps it idle until then.
        SceneManager.sceneLoaded += OnLevelLoaded;

        // The first controller becomes the persistent singleton. A duplicate from a reloaded scene
        // hands its scene-bound screen references to the survivor and destroys itself.
        // startFirstScreen makes the survivor rebuild its screens on its next Update, not during
        // this Awake.
        if (instance == null) {
            instance = this;
            DontDestroyOnLoad(gameObject);
            StartFirstScreen();
        }
        else {
            instance.cloudInfoScreen = cloudInfoScreen;
            instance.selectLoginOrRegisterScreen = selectLoginOrRegisterScreen;
            instance.loginScreen = loginScreen;
            instance.autoLoginScreen = autoLoginScreen;
            instance.menuScreen = menuScreen;
            instance.changePasswordScreen = changePasswordScreen;
            instance.resetPasswordScreen = resetPasswordScreen;
            instance.messageScreen = messageScreen;
            instance.startFirstScreen = true;
            // Update and OnLevelLoaded check this flag so the doomed copy does nothing in
            // the frame before Destroy takes effect.
            destroyingUnwantedThis = true;
            Destroy(this.gameObject);
        }
    }

    void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnLevelLoaded;

       // Clean up very important, the singleton pattern could leave a static reference alive.
       if (instance == this) {
           instance = null;
       }
    }

    /// <summary>
    /// Deferred work runs first: the screen rebuild asked for by a duplicate, then the postponed
    /// conflict message, then the two timeout checks.
    /// </summary>
    void Update()
    {
        if (destroyingUnwantedThis)
            return;

        if (startFirstScreen) {
            startFirstScreen = false;
            StartFirstScreen();
        }

        if (showConflictMessageAfterLoadLevel) {
            showConflictMessageAfterLoadLevel = false;
            ShowConflictMessage();
        }

        // With a start at 10 s and a timeout of 20 s, the login is abandoned on the first frame
        // after 30 s.
        if (backgroundLoginCoroutine != null &&
            Time.time > backgroundLoginStartTime + CloudSave_Config.backgroundLoginTimeout) {
            backgroundLoginCoroutine.Destroy();
            // With the field cleared, a later OnEndCoroutine for this coroutine matches neither
            // branch and is ignored.
            backgroundLoginCoroutine = null;
            backgroundLoginStartTime = 0f;
            InfoMessage("tCloudErrorConnectionTimeout");
        }

        if (backgroundStoreCoroutine != null &&
            Time.time > backgroundStoreStartTime + CloudSave_Config.backgroundStoreTimeout) {
            backgroundStoreCoroutine.Destroy();
            backgroundStoreCoroutine = null;
            backgroundStoreStartTime = 0f;
            InfoMessage("tCloudErrorStoreTimeout");
        }
    }

    /// <summary>
    /// Runs after every scene load: it points the status line at the new scene's object, shows the
    /// login state, and lets the game decide whether a changed local save may be uploaded in this
    /// scene.
    /// </summary>
    void OnLevelLoaded(Scene scene, LoadSceneMode mode)
    {
        if (destroyingUnwantedThis)
            return;

        if (CloudSave_GameInterface.instance == null)
            return;

        statusLineObject = CloudSave_GameInterface.instance.GetCloudStatusLineObject();

        // setup the main info message for the player
        if (CloudSave_UserSession.IsLoggedIn())
            InfoMessage("tCloudLoggedAsInfo", CloudSave_UserSession.logged_email);
        else
            InfoMessage("tCloudNotLoggedInInfo");

        if (CloudSave_GameInterface.instance.CanSendChangedLocalSaveInCurrentLevel())
            TrySendChangedLocalSave();
    }
    
    /// <summary>
    /// Repeats the first-run checks of StartFirstScreen without writing the first-run stamp. It
    /// returns false when the stamp is missing or from today and no email key exists, or when both
    /// email and password are stored. It returns true otherwise. Unlike StartFirstScreen, it does
    /// not test OpenSettingsOnStart or CloudInfoScreenCount.
    /// </summary>
    public static bool WillOpenCloudStorageScene()
    {
        bool validLoginInfo = false;
        bool wasLoggedIn = false;

        if (ObscuredPrefs.HasKey(prefsKeyEmail) && ObscuredPrefs.GetString(prefsKeyEmail).Length > 0 &&
            ObscuredPrefs.HasKey(prefsKeyPassword) && ObscuredPrefs.GetString(prefsKeyPassword).Length > 0) {
            validLoginInfo = true;
        }

        bool firstTime = false;
        DateTime now = DateTime.Now;
        string firstTimeString = String.Empty;
        if (ObscuredPrefs.HasKey(prefsKeyFirstTime)) {
            firstTimeString = ObscuredPrefs.GetString(prefsKeyFirstTime);
        }
        if (firstTimeString.Length == 0) {
            firstTime = true;
        }
        else {
            DateTime prevDateTime = DateTime.Parse(firstTimeString);
            TimeSpan span = now - prevDateTime;

            // Only the same day of the month with no full day elapsed counts as first time. A
            // stamp at 10:00 today with now at 15:00 gives true; a stamp at 23:00 yesterday with
            // now at 01:00 gives Days 0 but a different Day, so false.
            if (span.Days <= 0 && prevDateTime.Day == now.Day) {
                firstTime = true;
            }
        }

        // An email key holding an empty string still counts as present here.
        if (firstTime && !ObscuredPrefs.HasKey(prefsKeyEmail)) {
            return false;
        }

        if (validLoginInfo)
            wasLoggedIn = true;

        if (wasLoggedIn)
            return false;

        return true;
    }

    /// <summary>
    /// Builds the cloud screens on a fresh controller or after a scene reload. It may instead send
    /// the player back to the main menu, either at once or after starting a silent login.
    /// </summary>
    void StartFirstScreen()
    {
        // this script happens also when not using the
        // MenuInfoScene for cloud save sign in purposes
        if (instance.loginScreen == null)
            return;

        // Only loginScreen is checked above, so every other screen reference must also be assigned
        // when it is. All screens start hidden, and at most one is activated below.
        cloudInfoScreen.gameObject.SetActive(false);
        selectLoginOrRegisterScreen.gameObject.SetActive(false);
        loginScreen.gameObject.SetActive(false);
        autoLoginScreen.gameObject.SetActive(false);
        menuScreen.gameObject.SetActive(false);
        changePasswordScreen.gameObject.SetActive(false);
        resetPasswordScreen.gameObject.SetActive(false);
        messageScreen.gameObject.SetActive(false);

        bool autoLogin = false;
        bool showLogin = false;
        bool showFirstInfoScreen = false;

        bool validLoginInfo = false;
        if (ObscuredPrefs.HasKey(prefsKeyEmail) && ObscuredPrefs.GetString(prefsKeyEmail).Length > 0 &&
            ObscuredPrefs.HasKey(prefsKeyPassword) && ObscuredPrefs.GetString(prefsKeyPassword).Length > 0) {
            validLoginInfo = true;
        }

        // firstCheck keeps the value firstRun had before it is cleared, for the info-screen
        // decision further down.
        bool firstCheck = firstRun;
        if (firstRun) {
            firstRun = false;

            bool firstTime = false;
            DateTime now = DateTime.Now;
            string firstTimeString = String.Empty;
            if (ObscuredPrefs.HasKey(prefsKeyFirstTime)) {
                firstTimeString = ObscuredPrefs.GetString(prefsKeyFirstTime);
            }
            if (firstTimeString.Length == 0) {
                ObscuredPrefs.SetString(prefsKeyFirstTime, now.ToString("s"));
                firstTime = true;
            }
            else {
                DateTime prevDateTime = DateTime.Parse(firstTimeString);
                TimeSpan span = now - prevDateTime;

                if (span.Days <= 0 && prevDateTime.Day == now.Day) {
                    firstTime = true;
                }
            }

            if (firstTime && !ObscuredPrefs.HasKey(prefsKeyEmail)) {
                // no previous login info found, go back to main menu
                CloudSave_GameInterface.instance.BackToMainMenuScene();
                return;
            }


            if (validLoginInfo) {
                autoLogin = true;
            }
            else {
                // This flag is read from plain PlayerPrefs, not ObscuredPrefs.
                if (PlayerPrefs.GetInt("OpenSettingsOnStart") > 0) {
                    // no previous login info found, go back to main menu
                    CloudSave_GameInterface.instance.BackToMainMenuScene();
                    return;
                }

                showFirstInfoScreen = true;
            }
        }

        // This path is reached only on the first run with stored credentials. The login result
        // arrives later through OnEndCoroutine, and the player is already back in the main menu.
        if (autoLogin) {
            // start background login and get all save data after that
            string localSave = CloudSave_GameInterface.instance.ExportGameSave();
            // An empty export is only logged; the login still starts.
            if (localSave.Length == 0) {
                Debug.LogError("CloudSave ExportGameSave cannot be empty");
            }

            backgroundLoginCoroutine =
                CloudSave_ServerCoroutine.Instantiate(CloudSave_ServerCoroutine.CoroutineType.Login,
                    this, true) as CloudSave_ServerCoroutine_Login;
            backgroundLoginCoroutine.InitParams(false, ObscuredPrefs.GetString(prefsKeyEmail),
                ObscuredPrefs.GetString(prefsKeyPassword), false, localSave);
            StartCoroutine(backgroundLoginCoroutine.Run());
            backgroundLoginStartTime = Time.time;

            CloudSave_GameInterface.instance.BackToMainMenuScene();
        }
        else {

            CloudSave_GameInterface.instance.OnShowCloudScreens();

            // not necessarily in cloud save screen at this stage
            if (!CloudSave_UserSession.IsLoggedIn() || CloudSave_UserSession.everyCloudEnterLoginsToServer) {
                // login each time without showing menu screen (will give error if not correct login),
                // or manually show login screen if not yet logged in, but show the cloud info screen
                // if starting the cloud save scene for the first time and player not logged in not asked about login data yet
                bool autoLoginAfter = validLoginInfo || CloudSave_UserSession.IsLoggedIn();
                // manualFirstLoginScreen becomes true only on the first run when no valid login
                // info is stored.
                if (!autoLoginAfter) {
                    manualFirstLoginScreen = showFirstInfoScreen;
                    // The info screen is offered only on the first run without any email key. That
                    // point is reached only when the first-run stamp is from an earlier day.
                    if (!firstCheck || ObscuredPrefs.HasKey(prefsKeyEmail)) {
                        ShowScreen(selectLoginOrRegisterScreen);
                    }
                    else {
                        // The counter grows only when the player leaves the info screen through
                        // On_CloudInfo_Back or On_CloudInfo_No. With two such exits, for example 0
                        // to 1 to 2, the third visit goes straight back to the main menu.
                        if (ObscuredPrefs.GetInt("CloudInfoScreenCount") >= 2) {
                            CloudSave_GameInterface.instance.BackToMainMenuScene();
                            return;
                        }

                        ShowScreen(cloudInfoScreen);
                    }
                
                }
                else {
                    // autoLoginAfter is always true here, so this shows autoLoginScreen.
                    ShowLoginScreen(autoLoginAfter, showFirstInfoScreen);
                }
            }
            else {
                // Reached when a session is already logged in and everyCloudEnterLoginsToServer is
                // off.
                ShowScreen(menuScreen);
            }
        }
    }

    public void OnStartCoroutine(CloudSave_ServerCoroutine coroutine)
    {

    }

    /// <summary>
    /// The finished coroutine is matched by reference against the two background fields. A
    /// coroutine that is neither of them is ignored.
    /// </summary>
    public void OnEndCoroutine(CloudSave_ServerCoroutine coroutine)
    {
        if (coroutine == null)
            return;

        if (coroutine == backgroundLoginCoroutine) {
            if (backgroundLoginCoroutine.GetResult()) {
                // Session credentials are copied from the stored prefs, not from the coroutine. A
                // failed login shows no status message.
                CloudSave_UserSession.logged_email =
                    ObscuredPrefs.GetString(prefsKeyEmail);
                CloudSave_UserSession.logged_password =
                    ObscuredPrefs.GetString(prefsKeyPassword);

                InfoMessage("tCloudLoggedAsInfo", CloudSave_UserSession.logged_email);

                // A loaded cloud save is compared and possibly imported, as if it came from no
                // screen.
                if (backgroundLoginCoroutine.GetLoadSaveResult()) {
                    OnReceivedCloudSave(null, backgroundLoginCoroutine.GetLoadedSave(), true);
                }
            }

            // The coroutine is destroyed and the field cleared whether the request succeeded or
            // failed.
            backgroundLoginCoroutine.Destroy();
            backgroundLoginCoroutine = null;
            backgroundLoginStartTime = 0f;
        }
        else if (coroutine == backgroundStoreCoroutine) {
            if (backgroundStoreCoroutine.GetResult()) {
                // After a successful upload, the sent save becomes the session's copy of the cloud
                // save, so later comparisons use what the server now holds.
                OnSendSaveToCloud(null, backgroundStoreCoroutine.GetSavingGame());

                InfoMessage("tCloudLoggedAsInfo", CloudSave_UserSession.logged_email);
            }

            backgroundStoreCoroutine.Destroy();
            backgroundStoreCoroutine = null;
            backgroundStoreStartTime = 0f;
        }
    }

    /// <summary>
    /// Translates the key and, for any key containing "Error", puts the translated prefix in front.
    /// The text goes to a TextMesh if the status object has one, otherwise to a UI Text.
    /// </summary>
    public void InfoMessage(string strMsg)
    {
        string translatedMessage = CloudSave_Screen.TranslateTextWithErrorParse(strMsg);

        if (strMsg.Contains("Error")) {
            translatedMessage = CloudSave_GameInterface.instance.TranslateText("tCloudMainMenuMessagePrefix") +
                " " + translatedMessage;
        }
 
        if (statusLineObject != null) {
            TextMesh textMesh = statusLineObject.GetComponent<TextMesh>();
            if (textMesh) {
                textMesh.text = translatedMessage;
            }
            else {
                UnityEngine.UI.Text canvasText = statusLineObject.GetComponent<UnityEngine.UI.Text>();
                if (canvasText != null) {
                    // 2d Canvas Text
                    canvasText.text = translatedMessage;
                }
            }
        }
    }

    /// <summary>
    /// Used with a message key and an email address. Both parts are translated and joined with a
    /// space, and the one-argument overload then applies its own translation and "Error" check to
    /// the joined text.
    /// </summary>
    public void InfoMessage(string strMsg1, string strMsg2)
    {
        string msg = CloudSave_Screen.TranslateTextWithErrorParse(strMsg1) + " " +
            CloudSave_Screen.TranslateTextWithErrorParse(strMsg2);

        if (strMsg1.Contains("Error"))
            msg = CloudSave_GameInterface.instance.TranslateText("tCloudMainMenuMessagePrefix") + " " + msg;

        InfoMessage(msg);
    }

    /// <summary>
    /// The session always stores the received save. Comparison happens only when compareAndImport
    /// is set and the call does not come from the menu screen.
    /// </summary>
    public void OnReceivedCloudSave(CloudSave_Screen onScreen, string cloudSave, bool compareAndImport)
    {
        CloudSave_UserSession.cloudSaveReceived = true;
        CloudSave_UserSession.cloudSave = cloudSave;

        if (onScreen == null || onScreen != menuScreen) {
            if (compareAndImport) {
                // The cloud save is the first argument here, so Better means the cloud copy should
                // replace the local save. Results other than the three handled below do nothing.
                CloudSave_GameInterface.CompareSaveResult result =
                    CloudSave_GameInterface.instance.CompareSave(
                        CloudSave_UserSession.cloudSave,
                        CloudSave_GameInterface.instance.ExportGameSave());
                if (result == CloudSave_GameInterface.CompareSaveResult.Better) {
                    CloudSave_GameInterface.instance.ImportGameSave(CloudSave_UserSession.cloudSave);
                }
                else if (result == CloudSave_GameInterface.CompareSaveResult.Conflict) {
                    // During a first-visit manual login, On_LoginScreen_LoggedIn goes back to the
                    // main menu, so the message box is postponed to a later Update instead of
                    // being shown now.
                    if (onScreen == loginScreen && manualFirstLoginScreen &&
                        !ObscuredPrefs.HasKey(prefsKeyNoAutologinNextTime)) {
                        showConflictMessageAfterLoadLevel = true;
                    }
                    else {
                        ShowConflictMessage();
                    }
                }
                else if (result == CloudSave_GameInterface.CompareSaveResult.Worse) {
                    // The local save is better, so an upload is attempted under the usual rules.
                    TrySendChangedLocalSave();
                }
            }
        }
    }

    public void OnSendSaveToCloud(CloudSave_Screen onScreen, string localSave)
    {
        CloudSave_UserSession.cloudSaveReceived = true;
        CloudSave_UserSession.cloudSave = localSave;
    }

    /// <summary>
    /// Uploads the local save only when logged in, when it beats the known cloud copy, and when the
    /// minimum delay has passed.
    /// </summary>
    public void TrySendChangedLocalSave()
    {
        if (!CloudSave_UserSession.IsLoggedIn())
            return;

        // Nothing is sent while loginScreen refers to a live screen. After its scene unloads,
        // Unity's object equality makes the stale reference compare equal to null.
        if (loginScreen != null) {
            return;
        }

        string localSave = CloudSave_GameInterface.instance.ExportGameSave();
        if (localSave.Length == 0) {
            Debug.LogError("CloudSave ExportGameSave cannot be empty");
        }

        CloudSave_GameInterface.CompareSaveResult result;
        // With no cloud save known yet, the local save is treated as better and sent.
        if (!CloudSave_UserSession.cloudSaveReceived) {
            result = CloudSave_GameInterface.CompareSaveResult.Better;
        }
        else {
            // The argument order is the reverse of OnReceivedCloudSave, so here Better means the
            // local save beats the cloud copy.
            result = CloudSave_GameInterface.instance.CompareSave(localSave,
                CloudSave_UserSession.cloudSave);
        }

        if (result != CloudSave_GameInterface.CompareSaveResult.Better)
            return;

        if (lastStoreTimeValid) {
            TimeSpan elapsed = DateTime.Now.Subtract(lastStoreTime);
            // With a minimum delay of 5 minutes, a store 3 minutes ago blocks this send and one 6
            // minutes ago allows it.
            if (elapsed.TotalMinutes < CloudSave_UserSession.minimumDelayBetweenSavesInMinutes)
                return;

        }

        // The time is recorded before the request starts, so a failed or timed-out upload still
        // counts toward the delay.
        Instance.SetLastStoreTime();

        backgroundStoreCoroutine =
            CloudSave_ServerCoroutine.Instantiate
            (CloudSave_ServerCoroutine.CoroutineType.StoreGameSave,
                this, true) as CloudSave_ServerCoroutine_StoreGameSave;
        backgroundStoreCoroutine.InitParams(localSave);
        StartCoroutine(backgroundStoreCoroutine.Run());
        backgroundStoreStartTime = Time.time;
    }

    /// <summary>
    /// Uploads the current export with no comparison, no delay check and no timestamp update. An
    /// empty export is replaced by a single space.
    /// </summary>
    public void TrySendDeletedSave()
    {
        if (!CloudSave_UserSession.IsLoggedIn())
            return;

        string localSave = CloudSave_GameInterface.instance.ExportGameSave();
        if (localSave.Length == 0)
            localSave = " ";

        backgroundStoreCoroutine =
            CloudSave_ServerCoroutine.Instantiate
            (CloudSave_ServerCoroutine.CoroutineType.StoreGameSave,
                this, true) as CloudSave_ServerCoroutine_StoreGameSave;
        backgroundStoreCoroutine.InitParams(localSave);
        StartCoroutine(backgroundStoreCoroutine.Run());
        backgroundStoreStartTime = Time.time;
    }

    protected void ShowConflictMessage()
    {
        CloudSave_GameInterface.instance.ShowCloudSavesConflictMessageBox();
    }

    /// <summary>
    /// Stays true until the background login ends or Update abandons it after its timeout.
    /// </summary>
    public bool IsLoggingIn()
    {
        if (backgroundLoginCoroutine != null)
            return true;

        return false;
    }

    /// <summary>
    /// A null screen only deactivates the current one and leaves none active.
    /// </summary>
    protected void ShowScreen(CloudSave_Screen screen)
    {
        if (currentScreen != null)
            currentScreen.DeactivateScreen();

        currentScreen = screen;

        if (currentScreen != null)
            currentScreen.ActivateScreen();
    }

    public void On_CloudInfo_Yes()
    {
        ShowScreen(selectLoginOrRegisterScreen);
    }

    public void On_CloudInfo_No()
    {
        On_CloudInfo_Back();
    }

    public void On_CloudInfo_Back()
    {
        // StartFirstScreen returns to the main menu once this counter reaches 2.
        ObscuredPrefs.SetInt("CloudInfoScreenCount", ObscuredPrefs.GetInt("CloudInfoScreenCount") + 1);
        manualFirstLoginScreen = false;
        CloudSave_GameInterface.instance.BackToMainMenuScene();
    }

    /// <summary>
    /// The auto-login screen always clears the first-visit flag; the manual login screen takes it
    /// from the caller.
    /// </summary>
    protected void ShowLoginScreen(bool autoLogin, bool manualFirstLogin)
    {
        if (autoLogin) {
            manualFirstLoginScreen = false;
            ShowScreen(autoLoginScreen);
        }
        else {
            manualFirstLoginScreen = manualFirstLogin;
            ShowScreen(loginScreen);
        }
    }

    public void On_LoginScreen_Back()
    {
        manualFirstLoginScreen = false;
        CloudSave_GameInterface.instance.BackToMainMenuScene();
    }

    public void On_LoginScreen_FailedAutoLogin()
    {
        manualFirstLoginScreen = false;

        // The message is read from the auto-login screen before switching screens, then shown on
        // the manual login screen.
        string autoLoginScreenMessageString = String.Empty;
        if (autoLoginScreen.messageField != null) {
            autoLoginScreenMessageString = autoLoginScreen.messageField.text;
        }

        ShowLoginScreen(false, false);

        if (loginScreen.messageField != null) {
            loginScreen.SetInfoMessageText(autoLoginScreenMessageString);
        }
    }

    /// <summary>
    /// The screen is activated first, then set to register or login mode.
    /// </summary>
    public void OnSelectScreen_ShowLogin(bool showRegister)
    {
        ShowScreen(loginScreen);
        if (showRegister)
            loginScreen.OnClickSwitchRegister(true);
        else
            loginScreen.OnClickSwitchLogin(true);
    }

    /// <summary>
    /// After a first-visit manual login with no logout flag, the player returns to the main menu.
    /// Otherwise the account menu opens.
    /// </summary>
    public void On_LoginScreen_LoggedIn()
    {
        if (manualFirstLoginScreen && !ObscuredPrefs.HasKey(prefsKeyNoAutologinNextTime)) {
            manualFirstLoginScreen = false;
            CloudSave_GameInterface.instance.BackToMainMenuScene();
        }
        else {
            ShowScreen(menuScreen);
        }

        // The logout flag is removed in both cases.
        ObscuredPrefs.DeleteKey(prefsKeyNoAutologinNextTime);
    }

    public void On_LoginScreen_ResetPassword()
    {
        ShowScreen(resetPasswordScreen);
    }

    public void On_MenuScreen_Back()
    {
        CloudSave_GameInterface.instance.BackToMainMenuScene();
    }

    public void On_MenuScreen_SetPassword()
    {
        ShowScreen(changePasswordScreen);
    }

    public void On_MenuScreen_Logout()
    {
        // no automatically attempting login next time
        ObscuredPrefs.SetInt(prefsKeyNoAutologinNextTime, 1);

        // no automatically attempting login for this session either
        CloudSave_UserSession.clearUserAndSession();

        // The email key is kept, so stored login info becomes invalid while the info-screen branch
        // of StartFirstScreen, which needs a missing email key, stays skipped.
        ObscuredPrefs.DeleteKey(prefsKeyPassword);

        ShowLoginScreen(false, false);
    }

    public void On_ChangePasswordScreen_Back()
    {
        ShowScreen(menuScreen);
    }
    /// <summary>
    /// The current first-visit flag is passed through unchanged.
    /// </summary>
    public void On_ResetPasswordScreen_Back()
    {
        ShowLoginScreen(false, manualFirstLoginScreen);
    }

    /// <summary>
    /// The message screen is activated first and then given its text, the screen to return to and
    /// the callback. On_MessageScreen_Closed later restores that screen.
    /// </summary>
    public void ShowMessageScreen(string text, CloudSave_Screen backToScreen, Action<bool> resultCallback)
    {
        ShowScreen(messageScreen);
        if (messageScreen) {
            messageScreen.Init(text, backToScreen, resultCallback);
        }
    }

    /// <summary>
    /// The previous screen is shown again before the callback runs, and a null callback is skipped.
    /// </summary>
    public void On_MessageScreen_Closed(CloudSave_Screen backToScreen, Action<bool> resultCallback, bool result)
    {
        ShowScreen(backToScreen);
        if (resultCallback != null) {
            resultCallback(result);
        }
    }
}
