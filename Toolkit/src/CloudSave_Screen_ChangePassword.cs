/*
 * Drives a change-password form for the logged-in account. ActivateScreen resets the inputs and
 * shows the session email. OnClickChangePassword checks the three inputs locally and starts a
 * ChangePassword server coroutine, and OnEndCoroutine reads its result. Only one request runs at a
 * time: runningCoroutine is the shared handle that both callbacks compare against and that
 * DeactivateScreen destroys. On success the new password replaces the session password, and it
 * also replaces the stored password when the remember flag is saved as nonzero.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class CloudSave_Screen_ChangePassword : CloudSave_Screen
{
    public TextMesh emailText;

    public MUI_InputText oldPasswordField;

    public MUI_InputText newPasswordField;

    public MUI_InputText repeatNewPasswordField;

    CloudSave_ServerCoroutine_ChangePassword runningCoroutine;

    /// <summary>
    /// Set only when the server reports success; it blocks further submissions until ActivateScreen
    /// resets it.
    /// </summary>
    bool passwordChanged;

    /// <summary>
    /// Captured at click time so OnEndCoroutine stores the exact value the server accepted, even if
    /// the field is edited while the request runs.
    /// </summary>
    string newPassword = string.Empty;

    
    // Activate and Deactivate screen

    public override void ActivateScreen()
    {
        gameObject.SetActive(true);
        InfoMessage(string.Empty);
        newPassword = string.Empty;

        emailText.text = CloudSave_UserSession.logged_email;
        oldPasswordField.text = string.Empty;
        newPasswordField.text = string.Empty;
        repeatNewPasswordField.text = string.Empty;
        passwordChanged = false;
    }

    public override void DeactivateScreen()
    {
        // Destroying a pending request here means a late result never reaches a hidden screen.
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
        // A callback from any coroutine other than the current one is logged and ignored.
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
        // The result is read before Destroy, because the handle is released right after.
        passwordChanged = runningCoroutine.GetResult();
        runningCoroutine.Destroy();
        runningCoroutine = null;
        if (!passwordChanged)
        {
            return;
        }

        InfoMessage("tCloudPasswordChangedInfo");

        // change saved logged_password
        CloudSave_UserSession.logged_password = newPassword;
        // The stored password is only overwritten when a remember flag exists and is nonzero;
        // otherwise storage is left untouched.
        if (ObscuredPrefs.HasKey("CloudSave_rememberpassword") && ObscuredPrefs.GetInt("CloudSave_rememberpassword") != 0)
        {

            ObscuredPrefs.SetString("CloudSave_password", newPassword);
            ObscuredPrefs.Save();
        }

    }


    public void OnClickBack()
    {
        CloudSave_Controller.Instance.On_ChangePasswordScreen_Back();
    }


    public void OnClickChangePassword()
    {
        if (runningCoroutine != null) return;
        if (passwordChanged) return;

        string oldPassword = oldPasswordField.text;
        newPassword = newPasswordField.text;

        if (oldPassword.Length == 0)
        {
            InfoMessage("tCloudOldPasswordEmptyMessage");
            return;
        }
        if (newPassword.Length < CloudSave_Config.minPasswordLength)
        {
            InfoMessage("tCloudPasswordTooShortMessage");
            // The message template may use either a "%d" or a "{0}" placeholder, so both are
            // replaced. With a minimum of 6, "at least %d characters" becomes "at least 6
            // characters".
            SetInfoMessageText(messageField.text.Replace("%d", CloudSave_Config.minPasswordLength.ToString()));
            SetInfoMessageText(messageField.text.Replace("{0}", CloudSave_Config.minPasswordLength.ToString()));
            return;
        }
        if (newPassword != repeatNewPasswordField.text)
        {
            InfoMessage("tCloudEnterRepeatPasswordDiffersMessage");
            return;
        }
        runningCoroutine = CloudSave_ServerCoroutine.Instantiate(CloudSave_ServerCoroutine.CoroutineType.ChangePassword, this) as CloudSave_ServerCoroutine_ChangePassword;
        runningCoroutine.InitParams(oldPassword, newPassword);
        StartCoroutine(runningCoroutine.Run());
    }


}
