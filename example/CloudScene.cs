using System;
using System.Net;
using System.Net.Sockets;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;

// Builds what the CloudSave scene holds (CloudSave_Controller and its screens with their fields), the
// game's cloud interface, and the menu scene's cloud objects each time the menu scene loads.
public class CloudScene
{
	public const string menuScene = "menu";

	public CloudSave_Screen_CloudInfo cloudInfo;
	public CloudSave_Screen_SelectLoginOrRegister select;
	public CloudSave_Screen_Login login;
	public CloudSave_Screen_Login autoLogin;
	public CloudSave_Screen_Menu menu;
	public CloudSave_Screen_ChangePassword changePassword;
	public CloudSave_Screen_ResetPassword resetPassword;
	public CloudSave_Screen_Message message;

	// Starts the cloud save server stand-in on a free loopback port and points the game at it.
	public static CloudSaveServer StartServer()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		CloudSaveServer server = new CloudSaveServer(port);
		CloudSave_Config.URLtoServer = server.Start();
		return server;
	}

	// What a run of the game starts with: the game's interface alive, and the menu scene's cloud
	// objects built whenever the menu scene loads.
	public static void StartGame()
	{
		SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == menuScene) BuildMenu(); };
		if (CloudSave_GameInterface.instance == null)
			new GameObject("CloudSave_GameInterface").AddComponent<GameCloudSaveInterface>().menuScene = menuScene;
	}

	// The menu scene's cloud objects: the status line the controller writes to and the message box
	// that shows a save conflict (its portraits are nurse, mechanic, then one per nation).
	public static void BuildMenu()
	{
		Text("CloudStatusLine", null, "");
		GameObject g = new GameObject("MessageBox");
		g.SetActive(false);
		MessageBox box = g.AddComponent<MessageBox>();
		box.tm = Text("Text", g.transform, "");
		box.bkg = Child("Background", g.transform).transform;
		box.anchorL = Child("AnchorL", g.transform).transform;
		box.anchorL.localPosition = new Vector3(-10, 0, 0);
		box.portraits = new GameObject[2 + (int)eNation.num];
		for (int i = 0; i < box.portraits.Length; i++)
			box.portraits[i] = Child("Portrait" + i, g.transform);
		box.buttons = new GameObject[4];
		for (int i = 0; i < box.buttons.Length; i++)
			box.buttons[i] = Child("Button" + i, g.transform);
		box.buttons[1].AddComponent<IAP_click_close_Yes>();
		box.buttons[2].AddComponent<IAP_click_close_Yes>();
		g.SetActive(true);
	}

	// The CloudSave scene as it loads: screens first, then the controller wakes and picks the first one
	// (a controller from an earlier load takes these screens over).
	public static CloudScene Load()
	{
		CloudScene s = new CloudScene();
		s.cloudInfo = Screen<CloudSave_Screen_CloudInfo>("CloudInfoScreen");
		s.select = Screen<CloudSave_Screen_SelectLoginOrRegister>("SelectLoginOrRegisterScreen");
		s.select.infoTextTop = Text("InfoTextTop", s.select.transform, "");
		s.login = BuildLogin("LoginScreen", false);
		s.autoLogin = BuildLogin("AutoLoginScreen", true);
		s.menu = BuildMenuScreen();
		s.changePassword = Screen<CloudSave_Screen_ChangePassword>("ChangePasswordScreen");
		s.changePassword.emailText = Text("Email", s.changePassword.transform, "");
		s.changePassword.oldPasswordField = Input("OldPassword", s.changePassword.transform, true);
		s.changePassword.newPasswordField = Input("NewPassword", s.changePassword.transform, true);
		s.changePassword.repeatNewPasswordField = Input("RepeatNewPassword", s.changePassword.transform, true);
		s.resetPassword = Screen<CloudSave_Screen_ResetPassword>("ResetPasswordScreen");
		s.resetPassword.emailField = Input("Email", s.resetPassword.transform, false);
		s.message = Screen<CloudSave_Screen_Message>("MessageScreen");
		s.message.messageText = Text("MessageText", s.message.transform, "");

		GameObject g = new GameObject("CloudSave_Controller");
		g.SetActive(false);
		CloudSave_Controller c = g.AddComponent<CloudSave_Controller>();
		c.cloudInfoScreen = s.cloudInfo;
		c.selectLoginOrRegisterScreen = s.select;
		c.loginScreen = s.login;
		c.autoLoginScreen = s.autoLogin;
		c.menuScreen = s.menu;
		c.changePasswordScreen = s.changePassword;
		c.resetPasswordScreen = s.resetPassword;
		c.messageScreen = s.message;
		g.SetActive(true);
		return s;
	}

	// Stores a login as the login screen does after a success with the password remembered.
	public static void StoreLogin(string email, string password)
	{
		ObscuredPrefs.SetString(CloudSave_Controller.prefsKeyEmail, email);
		ObscuredPrefs.SetString(CloudSave_Controller.prefsKeyPassword, password);
		ObscuredPrefs.SetInt(CloudSave_Controller.prefsKeyRememberPassword, 1);
	}

	// Marks the first run as made on an earlier day, so the cloud screens are offered.
	public static void FirstRunEarlier()
	{
		ObscuredPrefs.SetString(CloudSave_Controller.prefsKeyFirstTime, DateTime.Now.AddDays(-2).ToString("s"));
	}

	static CloudSave_Screen_Login BuildLogin(string name, bool auto)
	{
		CloudSave_Screen_Login l = Screen<CloudSave_Screen_Login>(name);
		if (auto)
			return l;
		Transform t = l.transform;
		l.switchLoginButtonCheckbox = Checkbox("SwitchLogin", t, l.gameObject, "OnClickSwitchLogin");
		l.switchLoginButtonCheckbox.gameObject.AddComponent<BoxCollider>();
		l.switchLoginButtonText = Text("SwitchLoginText", t, Trl.Get("tCloudButtonLogin"));
		l.switchRegisterButtonCheckbox = Checkbox("SwitchRegister", t, l.gameObject, "OnClickSwitchRegister");
		l.switchRegisterButtonText = Text("SwitchRegisterText", t, Trl.Get("tCloudButtonRegister"));
		l.rememberPasswordToggle = Checkbox("RememberPassword", t, null, null);
		l.loginButtonText = Text("LoginButtonText", t, "");
		l.backButtonText = Text("BackButtonText", t, "");
		l.emailField = Input("Email", t, false);
		l.passwordField = Input("Password", t, true);
		l.repeatPasswordField = Input("RepeatPassword", t, true);
		l.toggleShowPassword1 = Checkbox("ShowPassword1", t, l.gameObject, "OnSwitchShowPassword1");
		l.toggleShowPassword2 = Checkbox("ShowPassword2", t, l.gameObject, "OnSwitchShowPassword2");
		l.repeatPasswordLabel = Text("RepeatPasswordLabel", t, "");
		l.newsletterToggle = Checkbox("Newsletter", t, null, null);
		l.newsletterInfoButton = Child("NewsletterInfo", t);
		return l;
	}

	static CloudSave_Screen_Menu BuildMenuScreen()
	{
		CloudSave_Screen_Menu m = Screen<CloudSave_Screen_Menu>("MenuScreen");
		Transform t = m.transform;
		m.loginInfoText = Text("LoginInfo", t, "");
		m.loginInfoText2 = Text("LoginInfo2", t, "");
		m.previewLabelsText = Text("PreviewLabels", t, "");
		m.localSavePreviewText = Text("LocalSavePreview", t, "");
		m.cloudSavePreviewText = Text("CloudSavePreview", t, "");
		m.importButton = Child("ImportButton", t);
		m.exportButton = Child("ExportButton", t);
		m.checkboxShowEmail = Checkbox("ShowEmail", t, m.gameObject, "OnSwitchShowEmail");
		return m;
	}

	// A screen object, built inactive so its fields are set before it wakes; every screen has a message line.
	static T Screen<T>(string name) where T : CloudSave_Screen
	{
		GameObject g = new GameObject(name);
		g.SetActive(false);
		T s = g.AddComponent<T>();
		s.messageField = Text("Message", g.transform, "");
		return s;
	}

	static GameObject Child(string name, Transform parent)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		return g;
	}

	static TextMesh Text(string name, Transform parent, string text)
	{
		GameObject g = Child(name, parent);
		TextMesh tm = g.AddComponent<TextMesh>();
		tm.text = text;
		g.AddComponent<MeshRenderer>();
		g.AddComponent<MUI_setup_TextArea>();
		return tm;
	}

	static MUI_InputText Input(string name, Transform parent, bool password)
	{
		TextMesh tm = Text(name, parent, "");
		MUI_InputText f = tm.gameObject.AddComponent<MUI_InputText>();
		f.passwordInput = password;
		return f;
	}

	static CloudSave_Checkbox Checkbox(string name, Transform parent, GameObject objectToCall, string functionToCall)
	{
		GameObject g = Child(name, parent);
		g.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = "CheckboxOn" };
		CloudSave_Checkbox c = g.AddComponent<CloudSave_Checkbox>();
		c.materialOff = new Material((Shader)null) { name = "CheckboxOff" };
		c.objectToCall = objectToCall;
		c.functionToCall = functionToCall;
		return c;
	}
}
