/*
 * Drives the cloud save flow end to end against a test server started for each test. Screens of
 * the cloud scene are opened by sending them click messages, and the engine then runs until the
 * server coroutines finish. Results are read from screen texts, prefs, the player's save and what
 * the server holds. The constructor starts a fresh game and loads the player. Dispose stops the
 * server before it asserts that no errors were logged. Helpers build up state in order: Local
 * writes a save with a mission count, Account creates the account and can upload a save before
 * logging out, and OpenLogin or OpenMenu walk the screens to where a test begins.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Type = CloudSave_ServerCoroutine.CoroutineType;

public class CloudSaveTests : EngineTest
{
	const string mail = "pilot@example.com", pw = "spitfire";
	/// <summary>
	/// A field initializer, so each test gets its own server, started before the constructor body
	/// runs.
	/// </summary>
	readonly CloudSaveServer server = CloudScene.StartServer();

	public CloudSaveTests()
	{
		StartGame();
		Player.Load();
	}

	public override void Dispose()
	{
		// Errors are read first and asserted last, so the server is stopped whatever the outcome.
		string[] errors = Errors();
		base.Dispose();
		server.Stop();
		Assert.Empty(errors);
	}

	// A new run of the game: no session, the first-run check still to do.
	static void StartGame()
	{
		// Static session state outlives a single test, so it is reset here. The private static
		// first-run flag is set back by reflection so that the controller behaves as on a first
		// launch.
		CloudSave_UserSession.clearUserAndSession();
		CloudSave_UserSession.minimumDelayBetweenSavesInMinutes = 1;
		CloudSave_UserSession.everyCloudEnterLoginsToServer = false;
		typeof(CloudSave_Controller).GetField("firstRun", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, true);
		CloudScene.StartGame();
	}

	// The local save with this many finished missions for the current nation.
	static string Local(int missions)
	{
		// Sets the count before exporting, so the string returned is the save the cloud code would
		// send. The count also stays in the player's state for the rest of the test.
		Player.finishedMissions = missions;
		return CloudSave_GameInterface.instance.ExportGameSave();
	}

	// Runs one of the cloud save's server coroutines to its end.
	static T Run<T>(Type type, Action<T> init) where T : CloudSave_ServerCoroutine
	{
		// init may be null, as Cloud passes it; when given, it sets the parameters before the
		// coroutine starts.
		T c = (T)CloudSave_ServerCoroutine.Instantiate(type, null);
		init?.Invoke(c);
		c.StartCoroutine(c.Run());
		// Runs frames with no limit until the coroutine stops.
		Engine.RunUntil(() => !c.IsRunning());
		return c;
	}

	// The account on the server, holding cloudSave unless null; the session is left logged out.
	static void Account(string cloudSave)
	{
		// Account creation passes true as the first InitParams argument, while plain logins
		// elsewhere pass false.
		Run<CloudSave_ServerCoroutine_Login>(Type.Login, c => c.InitParams(true, mail, pw, false, ""));
		// The session fields are filled in by hand so that the store request below runs as this
		// account.
		CloudSave_UserSession.logged_email = mail;
		CloudSave_UserSession.logged_password = pw;
		if (cloudSave != null)
			Run<CloudSave_ServerCoroutine_StoreGameSave>(Type.StoreGameSave, c => c.InitParams(cloudSave));
		// Leaves the test logged out, with the account and its save held only on the server.
		CloudSave_UserSession.clearUserAndSession();
	}

	// What the server holds for the logged-in account.
	static string Cloud()
	{
		return Run<CloudSave_ServerCoroutine_LoadGameSave>(Type.LoadGameSave, null).GetResultLoadedSave();
	}

	static bool InScene(string name)
	{
		// Returns false once the limit of 100 is reached, and callers assert on that result.
		return Engine.RunUntil(() => SceneManager.GetActiveScene().name == name, 100);
	}

	// Runs until no server request is left.
	static void Settle()
	{
		// One frame first lets a click start its request before the wait checks that none is left.
		Engine.Frame();
		Engine.RunUntil(() => !UnityEngine.Object.FindObjectOfType<CloudSave_ServerCoroutine>(), 100);
	}

	static bool Shown(CloudSave_Screen screen)
	{
		Settle();
		return screen.gameObject.activeSelf;
	}

	static string StatusLine()
	{
		return GameObject.Find("CloudStatusLine").GetComponent<TextMesh>().text;
	}

	// The cloud scene on a later day with the email known: the select screen, then the login screen.
	static CloudScene OpenLogin()
	{
		// Puts the first run in the past, so the first-day skip tested at the end does not apply.
		CloudScene.FirstRunEarlier();
		// With an email stored, the select screen opens without the info screen first.
		ObscuredPrefs.SetString(CloudSave_Controller.prefsKeyEmail, mail);
		CloudScene s = CloudScene.Load();
		Assert.True(Shown(s.select));
		s.select.SendMessage("OnClickLogin");
		Assert.True(Shown(s.login));
		return s;
	}

	static void Enter(MUI_InputText field, string text)
	{
		field.SendMessage("Click");
		Input.inputString = text;
		Engine.Frame();
	}

	static void LogIn(CloudScene s, string password)
	{
		// Sends one backspace per character already in the field and then the password, so the
		// field ends up holding only the password.
		Enter(s.login.passwordField, new string('\b', s.login.passwordField.text.Length) + password);
		s.login.SendMessage("OnClickLogin");
	}

	// Logged in (or registered) through the login screen by a player who logged out before, so the
	// menu screen opens.
	static CloudScene OpenMenu(bool register = false)
	{
		// Stops the stored login from running by itself, so the login screen appears.
		ObscuredPrefs.SetInt(CloudSave_Controller.prefsKeyNoAutologinNextTime, 1);
		CloudScene s = OpenLogin();
		if (register) {
			// The register checkbox and the repeated password turn the login click into a
			// registration.
			s.login.switchRegisterButtonCheckbox.SendMessage("Click");
			s.login.repeatPasswordField.text = pw;
		}
		LogIn(s, pw);
		Assert.True(Shown(s.menu));
		return s;
	}

	[Fact]
	public void RegisterRefusesBadInputThenCreatesTheAccount()
	{
		CloudScene.FirstRunEarlier();
		CloudScene s = CloudScene.Load();
		s.cloudInfo.SendMessage("OnClickYes");
		s.select.SendMessage("OnClickRegister");
		Assert.True(Shown(s.login));
		Assert.True(s.login.switchRegisterButtonCheckbox.isChecked);
		Assert.True(s.login.repeatPasswordField.gameObject.activeSelf);

		string Try(string email, string password, string repeat)
		{
			s.login.emailField.text = email;
			s.login.passwordField.text = password;
			s.login.repeatPasswordField.text = repeat;
			s.login.SendMessage("OnClickLogin");
			Settle();
			return s.login.messageField.text;
		}
		Assert.Equal("Enter a valid email address.", Try("pilot.example.com", pw, pw));
		Assert.Equal("The password must have at least 4 characters.", Try(mail, "abc", "abc"));
		Assert.Equal("The passwords do not match.", Try(mail, pw, pw + "x"));
		// None of the three refusals left a request running, so these checks happen before
		// anything is sent.
		Assert.Null(UnityEngine.Object.FindObjectOfType<CloudSave_ServerCoroutine>());

		Try(mail, "abcd", "abcd");
		Assert.True(InScene(CloudScene.menuScene));
		Settle();
		Assert.Equal("Cloud: logged in as " + mail, StatusLine());
		Assert.Equal(mail, ObscuredPrefs.GetString(CloudSave_Controller.prefsKeyEmail));
		Assert.Equal("abcd", ObscuredPrefs.GetString(CloudSave_Controller.prefsKeyPassword));
		// A separate login with the new password shows that the account exists on the server.
		Assert.True(Run<CloudSave_ServerCoroutine_Login>(Type.Login, c => c.InitParams(false, mail, "abcd", false, "")).GetResult());
	}

	[Fact]
	public void LoginShowsTheServersErrorThenStoresTheEmail()
	{
		Account(null);
		CloudScene s = OpenLogin();
		Assert.Equal(mail, s.login.emailField.text);
		Assert.False(s.login.repeatPasswordField.gameObject.activeSelf);

		LogIn(s, "wrong");
		Settle();
		Assert.Equal("Wrong password.", s.login.messageField.text);
		Assert.True(s.login.gameObject.activeSelf);

		// Clicking the toggle stops the password from being remembered, so only the email is
		// stored after the login.
		s.login.rememberPasswordToggle.SendMessage("Click");
		LogIn(s, pw);
		Assert.True(InScene(CloudScene.menuScene));
		Assert.Equal(mail, CloudSave_UserSession.logged_email);
		Assert.Equal(mail, ObscuredPrefs.GetString(CloudSave_Controller.prefsKeyEmail));
		Assert.False(ObscuredPrefs.HasKey(CloudSave_Controller.prefsKeyPassword));
	}

	[Fact]
	public void StartWithStoredLoginLogsInBehindTheMenuAndTakesTheBetterCloudSave()
	{
		// The cloud holds 7 missions and the device 2; the stored login runs while the menu shows,
		// and the cloud's 7 replaces the local 2.
		Account(Local(7));
		Local(2);
		CloudScene.StoreLogin(mail, pw);
		CloudScene.Load();
		Assert.True(InScene(CloudScene.menuScene));
		// The login goes on after the menu scene is active, so the test waits for it.
		Assert.True(Engine.RunUntil(() => !CloudSave_Controller.Instance.IsLoggingIn(), 100));
		Assert.Equal("Cloud: logged in as " + mail, StatusLine());
		Assert.Equal(7, Player.finishedMissions);
	}

	[Fact]
	public void FirstVisitWithoutLoginOffersInfoThenSelectThenLogin()
	{
		CloudScene.FirstRunEarlier();
		CloudScene s = CloudScene.Load();
		Assert.True(Shown(s.cloudInfo));
		s.cloudInfo.SendMessage("OnClickYes");
		Assert.True(Shown(s.select));
		Assert.False(s.cloudInfo.gameObject.activeSelf);
		s.select.SendMessage("OnClickLogin");
		Assert.True(Shown(s.login));
		Assert.True(s.login.switchLoginButtonCheckbox.isChecked);
		Assert.False(s.login.repeatPasswordField.gameObject.activeSelf);
		Assert.False(CloudSave_Controller.Instance.IsLoggingIn());
	}

	[Fact]
	public void ShowPasswordCheckboxSwapsItsLookAndShowsThePassword()
	{
		CloudScene s = OpenLogin();
		Enter(s.login.passwordField, pw);
		CloudSave_Checkbox box = s.login.toggleShowPassword1;
		Renderer r = box.GetComponent<Renderer>();
		Assert.Equal("CheckboxOff", r.material.name);
		// The eight-character password shows as eight stars until either box is checked, and
		// checking one checks both.
		Assert.Equal("********", s.login.passwordField.textMesh.text);
		box.SendMessage("Click");
		Assert.True(box.isChecked && s.login.toggleShowPassword2.isChecked);
		Assert.Equal("CheckboxOn", r.material.name);
		Assert.Equal(pw, s.login.passwordField.textMesh.text);
		box.SendMessage("Click");
		Assert.Equal("CheckboxOff", r.material.name);
		Assert.Equal("********", s.login.passwordField.textMesh.text);
	}

	[Fact]
	public void MenuShowsTheAccountAndImportsAConflictingCloudSave()
	{
		// The cloud has 7 missions for nation 0, and the device has 5 for nation 0 and 3 for
		// nation 1, so both import and export are offered along with the conflict message.
		Account(Local(7));
		Local(5);
		Player.SetNation(1);
		Local(3);
		CloudScene s = OpenMenu();
		// The email is masked until the show-email box is clicked.
		Assert.Equal("Logged in as *****@example.com", s.menu.loginInfoText.text);
		// The code after the label decodes back to the logged-in account's id.
		string code = s.menu.loginInfoText2.text.Substring("Account ID: ".Length);
		Assert.True(CloudSave_UserSession.GetAccountIDFromStringUID(code, out uint id) && id == CloudSave_UserSession.logged_account_id);
		s.menu.checkboxShowEmail.SendMessage("Click");
		Assert.Equal("Logged in as " + mail, s.menu.loginInfoText.text);

		Assert.True(s.menu.importButton.activeSelf);
		Assert.True(s.menu.exportButton.activeSelf);
		Assert.Equal("The cloud save and this device's save differ. Choose which to keep.", s.menu.messageField.text);
		// Import replaces the device save with nation 0 at 7 missions and removes nation 1's save
		// key.
		s.menu.SendMessage("OnClickImport");
		Assert.Equal(0, Player.GetNation());
		Assert.Equal(7, Player.finishedMissions);
		Assert.False(SaveWrapper.HasKey(Player.saveKey + 1));
		Assert.False(s.menu.importButton.activeSelf || s.menu.exportButton.activeSelf);
	}

	[Fact]
	public void MenuExportsABetterLocalSave()
	{
		// The cloud has 2 missions and the device 5, so only export is offered; after export the
		// cloud equals the local save and the preview lists the nation with its count.
		Account(Local(2));
		string local = Local(5);
		CloudScene s = OpenMenu();
		Assert.False(s.menu.importButton.activeSelf);
		Assert.True(s.menu.exportButton.activeSelf);
		s.menu.SendMessage("OnClickExport");
		Assert.True(Shown(s.menu));
		Assert.Equal(local, Cloud());
		Assert.Equal("USA: 5\n", s.menu.cloudSavePreviewText.text);
		Assert.False(s.menu.exportButton.activeSelf);
	}

	// The menu's rules by the comparison of cloud and local save, as the local save stands when the
	// menu opens again after the login (which took a better cloud save), or after a registration
	// (whose empty cloud the menu fetched and filled with the local save).
	[Theory]
	[InlineData(4, 4, 0, false, false, false, "")]
	[InlineData(4, 2, 0, false, true, false, "")]
	[InlineData(-1, 2, 0, false, false, true, "")]
	[InlineData(4, 2, 9, false, true, true, "The cloud save and this device's save differ. Choose which to keep.")]
	[InlineData(4, 2, 9, true, true, false, "The save on this device belongs to another cloud account; it can only be replaced.")]
	public void MenuOffersImportOrExportByTheComparison(int cloud, int local, int otherNation, bool otherAccount, bool import, bool export, string message)
	{
		// A negative cloud means no account: the test registers instead, and the menu fills the
		// empty cloud with the local save.
		if (cloud >= 0)
			Account(Local(cloud));
		CloudScene s = OpenMenu(cloud < 0);
		if (cloud < 0)
			Assert.Equal(CloudSave_GameInterface.instance.ExportGameSave(), Cloud());
		// These changes come after the menu has opened, so they count only when the menu opens
		// again.
		Local(local);
		if (otherNation > 0) {
			Player.SetNation(1);
			Local(otherNation);
		}
		// A different stored cloud user id marks the device save as another account's, which
		// leaves import as the only choice.
		if (otherAccount)
			SaveWrapper.SetInt("cloudUserId", 42);
		// Going to the change-password screen and back reopens the menu, which compares the saves
		// again. For example, row 4,2,9 gives both buttons and the conflict message.
		s.menu.SendMessage("OnClickSetPassword");
		s.changePassword.SendMessage("OnClickBack");
		Assert.True(Shown(s.menu));
		Assert.Equal(import, s.menu.importButton.activeSelf);
		Assert.Equal(export, s.menu.exportButton.activeSelf);
		Assert.Equal(message, s.menu.messageField.text);
	}

	[Fact]
	public void ChangePasswordRefusesBadInputThenChangesIt()
	{
		Account(null);
		CloudScene s = OpenMenu();
		s.menu.SendMessage("OnClickSetPassword");
		Assert.True(Shown(s.changePassword));
		Assert.Equal(mail, s.changePassword.emailText.text);

		string Change(string old, string password, string repeat)
		{
			s.changePassword.oldPasswordField.text = old;
			s.changePassword.newPasswordField.text = password;
			s.changePassword.repeatNewPasswordField.text = repeat;
			s.changePassword.SendMessage("OnClickChangePassword");
			Shown(s.changePassword);
			return s.changePassword.messageField.text;
		}
		// Refusals come in this order: empty old password, short new password, mismatch, and then
		// the server's answer to a wrong old password.
		Assert.Equal("Enter your old password.", Change("", "hurricane", "hurricane"));
		Assert.Equal("The password must have at least 4 characters.", Change(pw, "abc", "abc"));
		Assert.Equal("The passwords do not match.", Change(pw, "hurricane", "typhoon"));
		Assert.Equal("Wrong password.", Change("wrong", "hurricane", "hurricane"));
		Assert.Equal("The password has been changed.", Change(pw, "hurricane", "hurricane"));
		Assert.Equal("hurricane", CloudSave_UserSession.logged_password);
		Assert.Equal("hurricane", ObscuredPrefs.GetString(CloudSave_Controller.prefsKeyPassword));
		Assert.True(Run<CloudSave_ServerCoroutine_Login>(Type.Login, c => c.InitParams(false, mail, "hurricane", false, "")).GetResult());
	}

	[Fact]
	public void ResetPasswordSendsTheRequestForTheStoredEmail()
	{
		Account(null);
		CloudScene s = OpenLogin();
		s.login.SendMessage("OnClickResetPassword");
		// The reset screen opens with the email from the login screen. An unknown email gets the
		// server's refusal, and only the known one reaches the server's reset list.
		Assert.True(Shown(s.resetPassword));
		Assert.Equal(mail, s.resetPassword.emailField.text);
		s.resetPassword.emailField.text = "nobody@example.com";
		s.resetPassword.SendMessage("OnClickResetPassword");
		Assert.True(Shown(s.resetPassword));
		Assert.Equal("No account has this email.", s.resetPassword.messageField.text);
		s.resetPassword.emailField.text = mail;
		s.resetPassword.SendMessage("OnClickResetPassword");
		Assert.True(Shown(s.resetPassword));
		Assert.Equal("An email to reset your password has been sent.", s.resetPassword.messageField.text);
		Assert.Equal(new[] { mail }, server.resetMails);
	}

	[Fact]
	public void LogoutShowsLoginAndStopsAutoLoginNextTime()
	{
		Account(null);
		CloudScene s = OpenMenu();
		Assert.True(ObscuredPrefs.HasKey(CloudSave_Controller.prefsKeyPassword));
		s.menu.SendMessage("OnClickLogout");
		Assert.True(Shown(s.login));
		Assert.False(CloudSave_UserSession.IsLoggedIn());

		// A simulated relaunch: because logout stopped auto-login, the select screen shows and no
		// login runs.
		Engine.Reset();
		StartGame();
		s = CloudScene.Load();
		Assert.True(Shown(s.select));
		Assert.False(CloudSave_Controller.Instance.IsLoggingIn());
	}

	[Fact]
	public void ConflictAtAFirstLoginIsShownBackInTheMenu()
	{
		Account(Local(7));
		Local(5);
		Player.SetNation(1);
		Local(3);
		// The same conflicting saves as the import test, but logged in from the login screen; the
		// conflict shows as a message box once the menu scene is back.
		CloudScene s = OpenLogin();
		LogIn(s, pw);
		Assert.True(InScene(CloudScene.menuScene));
		Settle();
		Assert.True(MessageBox.IsOpen());
		Assert.StartsWith(Trl.Get("tCloudMessageSavesConflict"), MessageBox.instance.tm.text);
	}

	// A level load sends a better local save; a second one within the server's delay does not.
	[Theory]
	[InlineData(1, false)]
	[InlineData(0, true)]
	public void LevelLoadUploadsABetterLocalSaveNoMoreOftenThanTheDelay(int minutes, bool again)
	{
		// With a server delay of 1 minute, the second upload in the same run is refused and the
		// cloud keeps 2 missions; with 0 it takes 3.
		server.minSaveDelay = minutes;
		Account(Local(1));
		CloudScene.StoreLogin(mail, pw);
		CloudScene.Load();
		Assert.True(InScene(CloudScene.menuScene));
		Assert.True(Engine.RunUntil(() => !CloudSave_Controller.Instance.IsLoggingIn(), 100));

		string better = Local(2);
		// Loading a scene uploads the local save, which is now better.
		SceneManager.LoadScene("base");
		Assert.True(InScene("base"));
		Settle();
		Assert.Equal(better, Cloud());

		string best = Local(3);
		SceneManager.LoadScene(CloudScene.menuScene);
		Assert.True(InScene(CloudScene.menuScene));
		Settle();
		Assert.Equal(again ? best : better, Cloud());
	}

	[Theory]
	[InlineData("pilot@example.com", true)]
	[InlineData("pilot.example.com", false)]
	[InlineData("pilot@example", false)]
	[InlineData("pilot@example.", false)]
	public void EmailFormat(string email, bool valid)
	{
		// The cases show that an @ and a domain with a dot followed by more text are both
		// required.
		Assert.Equal(valid, CloudSave_Utils.TestValidEmailFormat(email));
	}

	[Fact]
	public void AccountCodeRoundTripsAndRefusesAMistypedCode()
	{
		// Each id encodes as seven capital letters and decodes back whatever the case.
		foreach (uint id in new uint[] { 1, 15, 123456, 268435455 }) {
			string code = CloudSave_UserSession.GetStringUIDFromAccountID(id);
			Assert.Matches("^[A-Z]{7}$", code);
			Assert.True(CloudSave_UserSession.GetAccountIDFromStringUID(code.ToLower(), out uint back));
			Assert.Equal(id, back);
		}
		string c = CloudSave_UserSession.GetStringUIDFromAccountID(123456);
		// Changing the last letter, dropping the first, or putting in a digit are all refused, so
		// not every string of that shape decodes.
		Assert.False(CloudSave_UserSession.GetAccountIDFromStringUID(c.Substring(0, 6) + (c[6] == 'A' ? 'B' : 'A'), out _));
		Assert.False(CloudSave_UserSession.GetAccountIDFromStringUID(c.Substring(1), out _));
		Assert.False(CloudSave_UserSession.GetAccountIDFromStringUID(c.Substring(0, 6) + "1", out _));
	}

	// On the first day with no email the cloud scene goes straight back; so does it once the info
	// screen has been turned down twice.
	[Fact]
	public void FirstVisitIsSkippedOnTheFirstDayAndAfterTwoRefusals()
	{
		// First day with no email: the scene goes straight back to the menu.
		CloudScene.Load();
		Assert.True(InScene(CloudScene.menuScene));
		CloudScene.FirstRunEarlier();
		// Each pass is a new launch. The first two turn the info screen down in the two ways, and
		// on the third launch it is no longer shown.
		foreach (string refusal in new[] { "OnClickNo", "OnClickBack", null }) {
			Engine.Reset();
			StartGame();
			CloudScene s = CloudScene.Load();
			Assert.Equal(refusal != null, Shown(s.cloudInfo));
			if (refusal != null)
				s.cloudInfo.SendMessage(refusal);
			Assert.True(InScene(CloudScene.menuScene));
		}
	}
}
