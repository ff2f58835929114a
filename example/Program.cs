using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

// The host's part: starts the cloud save server stand-in, builds the scenes' objects as the engine
// would load them, plays the player's clicks and typing, and prints what the screens show.
public class Program
{
	public static void Main(string[] args)
	{
		if (args.Length != 2) {
			Console.WriteLine("usage: dotnet run --project example -- <email> <password>");
			return;
		}
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "example-" + Guid.NewGuid().ToString("N"));
		CloudSaveServer server = CloudScene.StartServer();
		CloudScene.StartGame();

		// The game starts in the CloudSave scene, which on the first day sends the player to the menu.
		SceneManager.LoadScene(CloudSave_Config.cloudSaveSceneName);
		Engine.Frame();
		CloudScene.Load();
		Settle("Start");

		// The player opens the cloud screens from the menu, registers and lands in the cloud menu,
		// which sends the local save to the new account's empty cloud.
		SceneManager.LoadScene(CloudSave_Config.cloudSaveSceneName);
		Engine.Frame();
		CloudScene s = CloudScene.Load();
		Settle("Cloud screens");
		s.select.SendMessage("OnClickRegister");
		Settle("Register");
		Type(s.login.emailField, args[0]);
		Type(s.login.passwordField, args[1]);
		Type(s.login.repeatPasswordField, args[1]);
		s.login.SendMessage("OnClickLogin");
		Settle("Register clicked");

		(s.menu.gameObject.activeSelf ? (CloudSave_Screen)s.menu : s.login).SendMessage("OnClickBack");
		Settle("Back");
		new GameObject("BaseLoader").AddComponent<BaseLoader>();
		Settle("BaseLoader");
		server.Stop();
		Directory.Delete(Application.persistentDataPath, true);
	}

	static void Type(MUI_InputText field, string text)
	{
		field.SendMessage("Click");
		Input.inputString = text;
		Engine.Frame();
	}

	// Runs the frames until no server request or scene load is pending, then prints the scene and the
	// texts on its active screens.
	static void Settle(string step)
	{
		Engine.Run(2);
		Engine.RunUntil(() => !UnityEngine.Object.FindObjectOfType<CloudSave_ServerCoroutine>(), 600);
		Engine.Run(2);
		Console.WriteLine("== " + step + " (scene " + SceneManager.GetActiveScene().name + ")");
		foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType<TextMesh>())
			if (t.text.Length > 0)
				Console.WriteLine("  " + (t.transform.parent ? t.transform.parent.name + "/" : "") + t.name + ": " + t.text.Trim().Replace("\n", " | "));
	}
}
