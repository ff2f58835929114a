/*
 * Runs a combined login and registration screen. Awake picks auto-login mode when loginButtonText
 * is unassigned. In that mode OnLogin, LoadFromPlayerPrefs and UpdateModeFields skip the input
 * fields, and ActivateScreen logs in at once from stored or session credentials. In manual mode,
 * ActivateScreen opens in Register when no email is stored and in Login otherwise. OnLogin
 * validates the input, may first ask the user to delete the local save before registering, then
 * starts a Login server coroutine. OnEndCoroutine writes the session and ObscuredPrefs and hands
 * any loaded cloud save to the controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class CloudSave_Screen_Login : CloudSave_Screen
{
    enum Mode { Register, Login };

    public CloudSave_Checkbox switchLoginButtonCheckbox;

    public TextMesh switchLoginButtonText;

    public CloudSave_Checkbox switchRegisterButtonCheckbox;

    public TextMesh switchRegisterButtonText;

    public CloudSave_Checkbox rememberPasswordToggle;

    public TextMesh loginButtonText;

    public TextMesh backButtonText;

    public MUI_InputText emailField;

    public MUI_InputText passwordField;

    public MUI_InputText repeatPasswordField;

    public CloudSave_Checkbox toggleShowPassword1;

    public CloudSave_Checkbox toggleShowPassword2;

    public TextMesh repeatPasswordLabel;

    public CloudSave_Checkbox newsletterToggle;

    public GameObject newsletterInfoButton;

    /// <summary>
    /// Assigned in Awake, so any value set in the inspector is overwritten.
    /// </summary>
    public bool isAutoLogin;


    // private

    CloudSave_ServerCoroutine_Login runningCoroutine;

    /// <summary>
    /// Decides which fields are visible, whether the repeat password is checked, and whether the
    /// coroutine registers or logs in.
    /// </summary>
    Mode mode;

    string email = string.Empty;

    string password = string.Empty;

    /// <summary>
    /// These three fields hold the entered registration values while the delete-local-save
    /// confirmation is shown. DeleteSaveOnRegisterCallback puts them back into the fields and
    /// clears them.
    /// </summary>
    string confirmRegisterEmail = string.Empty;

    string confirmRegisterPassword = string.Empty;

    bool confirmNewsletter;
  

    /// <summary>
    /// Makes the switch layout adjustment run once per component, not on every activation.
    /// </summary>
    bool loginSwitchAdjusted;

    public float switchSelectedSizeMul = 1.2f;

    void Awake()
    {
        if (loginButtonText == null)
        {
            isAutoLogin = true;
        }
        else
        {
            isAutoLogin = false;
        }
    }

    void Start()
    {
    
    }

    // Activate and Deactivate screen

    public override void ActivateScreen()
    {
        gameObject.SetActive(true);
        if (passwordField != null)
        {
            passwordField.text = string.Empty;
        }
        if (repeatPasswordField != null)
        {
            repeatPasswordField.text = string.Empty;
        }
        // Each toggle shows the opposite of the field's masking: checked means the password is
        // visible.
        if (toggleShowPassword1 != null && toggleShowPassword2 != null && passwordField != null)
        {
            toggleShowPassword1.isChecked = !passwordField.passwordInput;
            toggleShowPassword2.isChecked = !passwordField.passwordInput;
        }
        InfoMessage(string.Empty);

        LoadFromPlayerPrefs();

        // When nothing is stored, auto-login falls back to the session password. This must happen
        // before clearUser below wipes the session.
        if (isAutoLogin && password.Length == 0)
        {
            if (CloudSave_UserSession.IsLoggedIn())
            {
                password = CloudSave_UserSession.logged_password;
            }
        }


        // The session is cleared on every activation. Only a successful login in OnEndCoroutine
        // fills it again.
        CloudSave_UserSession.clearUser();

        // On a manual screen, no stored email is treated as first use: the screen opens in
        // Register and the back button reads Skip. A button whose label is "X" keeps its label.
        if (!isAutoLogin && email.Length == 0)
        {
            mode = Mode.Register;
            InfoMessage("tCloudRegisterInfo");
            if (backButtonText && backButtonText.text != "X")
            {
                backButtonText.text = TranslateText("tCloudButtonSkip");
            }
        }
        else
        {
            if (backButtonText != null && backButtonText.text != "X")
            {
                backButtonText.text = TranslateText("tCloudButtonBack");
            }
            mode = Mode.Login;
        }
        UpdateModeFields();

        if (isAutoLogin)
        {
            OnClickLogin();
        }
        else
        {
            // The email field only gets keyboard focus on platforms without an on-screen touch
            // keyboard.
            if (!TouchScreenKeyboard.isSupported)
            {
                emailField.SetKeyboardInputActive(true);
            }
        }

        // The adjustment depends on rendered text bounds, so it runs in a coroutine rather than
        // inline.
        if (!loginSwitchAdjusted && switchLoginButtonText != null)
        {
            loginSwitchAdjusted = true;
            StartCoroutine(AdjustSwitchLoginToText());
        }
    }


    
    

    public override void DeactivateScreen()
    {
        if (runningCoroutine != null)
        {
            runningCoroutine.Destroy();
            runningCoroutine = null;
        }
        gameObject.SetActive(false);
    }


    // Coroutine

    public override void OnStartCoroutine(CloudSave_ServerCoroutine coroutine)
    {
        // A mismatched coroutine is logged and ignored. Otherwise the message line is cleared as
        // the request starts.
        if (coroutine != runningCoroutine)
        {
            Debug.LogError("coroutine != runningCoroutine");
            return;
        }
        InfoMessage(string.Empty);
    }


    public override void OnEndCoroutine(CloudSave_ServerCoroutine coroutine)
    {
        if (coroutine == null) return;
        if (coroutine != runningCoroutine)
        {
            Debug.LogError("coroutine != runningCoroutine");
            return;
        }
        // All results are read before Destroy releases the coroutine object.
        bool loginResult = runningCoroutine.GetResult();
        bool loadSaveResult = runningCoroutine.GetLoadSaveResult();
        string loadedCloudSave = string.Empty;
        if (loadSaveResult)
        {
            loadedCloudSave = runningCoroutine.GetLoadedSave();
        }
        runningCoroutine.Destroy();
        runningCoroutine = null;
        // A failed auto-login is reported to the controller. A failed manual login just returns
        // and leaves the screen as it is.
        if (!loginResult)
        {
            if (isAutoLogin)
            {
                CloudSave_Controller.Instance.On_LoginScreen_FailedAutoLogin();
            }
            return;
        }

        InfoMessage(string.Empty);
        CloudSave_UserSession.logged_email = email;
        CloudSave_UserSession.logged_password = password;

       
        // save on PlayerPrefs
        if (!isAutoLogin)
        {
            ObscuredPrefs.SetString("CloudSave_email", email);
        }

        // Unchecking remember deletes any stored password. The flag is saved as 1 or 0, and the
        // change-password screen reads the same key.
        if (!isAutoLogin)
        {
            bool rememberPasswd = rememberPasswordToggle.isChecked;
            if (rememberPasswd)
            {
                ObscuredPrefs.SetString("CloudSave_password", password);
            }
            else
            {
                ObscuredPrefs.DeleteKey("CloudSave_password");
            }
            ObscuredPrefs.SetInt("CloudSave_rememberpassword", rememberPasswd ? 1 : 0);
            ObscuredPrefs.Save();
        }

        if (loadSaveResult)
        {
            // A nonzero cloud user id with an empty loaded save reports the save with false and
            // asks the user to delete the local save. The return skips On_LoginScreen_LoggedIn,
            // because DeleteSaveOnLoginToEmptyCallback decides how to continue.
            if (CloudSave_GameInterface.instance.GetSaveCloudUserId() != 0 && loadedCloudSave.Length == 0)
            {
                // is empty
                CloudSave_Controller.Instance.OnReceivedCloudSave(this, loadedCloudSave, false);
                CloudSave_Controller.Instance.ShowMessageScreen(TranslateText("tCloudMessageDeleteLocalSaveOnRegister"), null, DeleteSaveOnLoginToEmptyCallback);
                return;
            }
            CloudSave_Controller.Instance.OnReceivedCloudSave(this, loadedCloudSave, true);
        }
        CloudSave_Controller.Instance.On_LoginScreen_LoggedIn();
    }

    /// <summary>
    /// Moves the login switch checkbox to the left of its text and widens its BoxCollider to keep
    /// covering the text. Example: with text max x 4 and checkbox min x 0, deltaWidth is 4. If the
    /// checkbox moves from x 1 to 0.5, newDeltaWidth is 4 − (−0.5) = 4.5, so the collider width
    /// scales by 1.125. The center x of size/2 − 0.5 keeps the left edge at local −0.5.
    /// </summary>
    IEnumerator AdjustSwitchLoginToText()
    {
        // Waiting for the frame end lets the renderer bounds reflect the current text.
        yield return new WaitForEndOfFrame();

        if (switchLoginButtonCheckbox && switchLoginButtonCheckbox.GetComponent<Renderer>() && switchLoginButtonText && switchLoginButtonText.GetComponent<Renderer>())
        {
            float deltaWidth = switchLoginButtonText.GetComponent<Renderer>().bounds.max.x - switchLoginButtonCheckbox.gameObject.GetComponent<Renderer>().bounds.min.x;
            Vector3 pos = switchLoginButtonCheckbox.gameObject.transform.position;
            float oldPosX = pos.x;
            // The new x is the text position minus the text width minus three quarters of the
            // checkbox width.
            pos.x = switchLoginButtonText.transform.position.x - switchLoginButtonText.GetComponent<Renderer>().bounds.size.x - switchLoginButtonCheckbox.gameObject.GetComponent<Renderer>().bounds.size.x * 3.0f/4;
            switchLoginButtonCheckbox.gameObject.transform.position = pos;
            float newDeltaWidth = deltaWidth - (pos.x - oldPosX);
            BoxCollider col = switchLoginButtonCheckbox.gameObject.GetComponent<BoxCollider>();
            // Skipped when deltaWidth is zero or negative, which also avoids dividing by zero.
            if (col && deltaWidth > 0)
            {
                pos = col.size;
                pos.x *= (newDeltaWidth / deltaWidth);
                col.size = pos;
                pos = col.center;
                pos.x = col.size.x / 2.0f - 0.5f;
                col.center = pos;
            }
        }
    }

    /// <summary>
    /// Auto-login screens skip this whole method. On manual screens the repeat field, its label and
    /// the second toggle are used without null checks, so they must be assigned.
    /// </summary>
    void UpdateModeFields()
    {
        if (!isAutoLogin)
        {
            if (switchLoginButtonCheckbox)
            {
                switchLoginButtonCheckbox.isChecked = (mode == Mode.Login);
            }
            if (switchRegisterButtonCheckbox)
            {
                switchRegisterButtonCheckbox.isChecked = (mode == Mode.Register);
            }

            // repeat password 
            repeatPasswordField.gameObject.SetActive(mode == Mode.Register);
            repeatPasswordLabel.gameObject.SetActive(mode == Mode.Register);

            toggleShowPassword2.gameObject.SetActive(mode == Mode.Register);

            if (loginButtonText != null)
            {
                loginButtonText.text = TranslateText(mode == Mode.Register ? "tCloudButtonRegister" : "tCloudButtonLogin");
            }   

            if (newsletterToggle != null)
            {
                newsletterToggle.gameObject.SetActive(mode == Mode.Register);
            }
            if (newsletterInfoButton != null)
            {
                newsletterInfoButton.gameObject.SetActive(mode == Mode.Register);
            }
       
        }
    }

    void LoadFromPlayerPrefs()
    {
        email = ObscuredPrefs.HasKey("CloudSave_email") ? ObscuredPrefs.GetString("CloudSave_email") : string.Empty;
        password = ObscuredPrefs.HasKey("CloudSave_password") ? ObscuredPrefs.GetString("CloudSave_password") : string.Empty;

        if (!isAutoLogin)
        {
            emailField.text = email;
            passwordField.text = password;

            // With no saved flag, remember defaults to true, so the box starts checked on first
            // use.
            bool rememberPasswd = ObscuredPrefs.HasKey("CloudSave_rememberpassword") ? (ObscuredPrefs.GetInt("CloudSave_rememberpassword") != 0) : true;
            rememberPasswordToggle.isChecked = rememberPasswd;
        }
    }

    /// <summary>
    /// confirmDeleteSaveOnRegister is false for a click. It is true only when
    /// DeleteSaveOnRegisterCallback retries after the user agrees, and then the local save is
    /// deleted instead of asking again.
    /// </summary>
    void OnLogin(bool confirmDeleteSaveOnRegister) 
    {
        // Ignored while a request is pending, so double clicks start only one coroutine.
        if (runningCoroutine != null) return;

        bool newsletter = false;
        // In auto-login, the email and password loaded in ActivateScreen are sent unvalidated and
        // the newsletter flag stays false.
        if (!isAutoLogin)
        {
            email = emailField.text;
            password = passwordField.text;

            if (newsletterToggle != null)
            {
                newsletter = newsletterToggle.isChecked;
            }

            if (!CloudSave_Utils.TestValidEmailFormat(email))
            {
                InfoMessage("tCloudEnterValidEmailMessage");
                return;
            }
            if (password.Length < CloudSave_Config.minPasswordLength)
            {
                InfoMessage("tCloudPasswordTooShortMessage");
                // Same two-placeholder substitution as the change-password screen, filling in the
                // minimum length.
                SetInfoMessageText(messageField.text.Replace("%d", CloudSave_Config.minPasswordLength.ToString()));
                SetInfoMessageText(messageField.text.Replace("{0}", CloudSave_Config.minPasswordLength.ToString()));
                return;
            }
            if (mode == Mode.Register)
            {
               
                if (password != repeatPasswordField.text)
                {
                    InfoMessage("tCloudEnterRepeatPasswordDiffersMessage");
                    return;
                }
                
            }

            
        }

        // Registering while GetSaveCloudUserId is nonzero first needs confirmation. The inputs are
        // stashed, a message screen is shown, and the flow continues in
        // DeleteSaveOnRegisterCallback.
        if (mode == Mode.Register)
        {
            if (CloudSave_GameInterface.instance.GetSaveCloudUserId() != 0)
            {
                if (confirmDeleteSaveOnRegister)
                {
                    CloudSave_GameInterface.instance.DeleteLocalSaveOnRegister();
                }
                else
                {
                    confirmRegisterEmail = email;
                    confirmRegisterPassword = password;
                    confirmNewsletter = newsletter;
                
                    CloudSave_Controller.Instance.ShowMessageScreen(TranslateText("tCloudMessageDeleteLocalSaveOnRegister"), this, DeleteSaveOnRegisterCallback); 

                    return;
                }
            }
        }

        runningCoroutine = CloudSave_ServerCoroutine.Instantiate(CloudSave_ServerCoroutine.CoroutineType.Login, this) as CloudSave_ServerCoroutine_Login;
        // Login passes the exported local save to compare with the cloud copy; registration passes none.
        runningCoroutine.InitParams(mode == Mode.Register, email, password, newsletter, mode != Mode.Register ? CloudSave_GameInterface.instance.ExportGameSave() : string.Empty);
        StartCoroutine(runningCoroutine.Run());
    }

    /// <summary>
    /// Runs when the message screen answers. It restores Register mode and the stashed inputs, and
    /// fills the repeat field with the password so the match check passes. It then clears the stash
    /// and retries with confirmation only if result is true.
    /// </summary>
    void DeleteSaveOnRegisterCallback(bool result)
    {
        mode = Mode.Register;
        UpdateModeFields();
        emailField.text = confirmRegisterEmail;
        passwordField.text = confirmRegisterPassword;
        repeatPasswordField.text = confirmRegisterPassword;
        if (newsletterToggle != null)
        {
            newsletterToggle.isChecked = confirmNewsletter;
        }
        confirmRegisterEmail = string.Empty;
        confirmRegisterPassword = string.Empty;
        confirmNewsletter = false;
        if (result)
        {
           OnLogin(true);
        }

    }

    /// <summary>
    /// True deletes the local save and continues as logged in. False clears the session just set in
    /// OnEndCoroutine and returns to the login screen.
    /// </summary>
    void DeleteSaveOnLoginToEmptyCallback(bool result)
    {
        if (result)
        {
            CloudSave_GameInterface.instance.DeleteLocalSaveOnRegister();
            CloudSave_Controller.Instance.On_LoginScreen_LoggedIn();
        }
        else
        {
            CloudSave_UserSession.clearUser();
            CloudSave_Controller.Instance.OnSelectScreen_ShowLogin(false);
        }
    }

    public void OnClickBack()
    {
        CloudSave_Controller.Instance.On_LoginScreen_Back();
    }


    public void OnClickSwitchLogin(bool switched)
    {
        // Mode changes are refused while a request runs, so the pending request's mode stays
        // consistent with the fields.
        if (runningCoroutine != null) return;

        mode = Mode.Login;
        
        UpdateModeFields();

    }

    public void OnClickSwitchRegister(bool switched)
    {
        if (runningCoroutine != null) return;

        mode = Mode.Register;

        UpdateModeFields();
    }


    public void OnClickLogin()
    {
        OnLogin(false);
    }


    public void OnClickResetPassword()
    {
        if (runningCoroutine != null) return;

        CloudSave_Controller.Instance.On_LoginScreen_ResetPassword();
    }

    // Show password switch

    public void OnSwitchShowPassword1(bool on)
    {
        OnSwitchShowPassword(1, on);
    }

    public void OnSwitchShowPassword2(bool on)
    {
        OnSwitchShowPassword(2, on);
    }

    /// <summary>
    /// Both toggles and both fields are updated together whichever toggle was clicked. UpdateText
    /// is called on each field after its mask flag changes.
    /// </summary>
    public void OnSwitchShowPassword(int num, bool on)
    {
        toggleShowPassword1.isChecked = on;
        toggleShowPassword2.isChecked = on;
        passwordField.passwordInput = !on;
        repeatPasswordField.passwordInput = !on;
        passwordField.UpdateText();
        repeatPasswordField.UpdateText();
    }
   


}
