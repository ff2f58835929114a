// Stands in for the game's cloud save server (Server.php): an HttpListener on 127.0.0.1, accounts and saves in memory for its lifetime.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Web;

public class CloudSaveServer
{
	class Account
	{
		public uint id;
		public string password;
		// save name -> { data, salted MD5 from the game }
		public Dictionary<string, string[]> saves = new Dictionary<string, string[]>();
	}

	// Minutes the game waits between stores (MIN_SAVE_DELAY).
	public int minSaveDelay = 1;

	// Emails a password reset was asked for, in order (the real server mails them a link).
	public readonly List<string> resetMails = new List<string>();

	int port;
	string gameHash;
	HttpListener listener;
	Dictionary<string, Account> accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
	RSAParameters publicKey;

	public CloudSaveServer(int _port, string _gameHash = "YOUR_GAME_HASH_CODE")
	{
		port = _port;
		gameHash = _gameHash;
	}

	// Returns the URL to put in CloudSave_Config.URLtoServer.
	public string Start()
	{
		using (RSA rsa = RSA.Create(1024))
			publicKey = rsa.ExportParameters(false);
		listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Task.Run(Loop);
		return "http://127.0.0.1:" + port + "/";
	}

	public void Stop()
	{
		listener.Close();
	}

	async Task Loop()
	{
		while (true)
		{
			HttpListenerContext ctx;
			try
			{
				ctx = await listener.GetContextAsync();
			}
			catch (Exception)
			{
				return; // stopped
			}
			string body;
			using (StreamReader r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
				body = r.ReadToEnd();
			string reply;
			lock (accounts)
				reply = Answer(HttpUtility.ParseQueryString(body));
			byte[] bytes = Encoding.UTF8.GetBytes(reply);
			ctx.Response.ContentType = "text/plain; charset=utf-8";
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
			ctx.Response.Close();
		}
	}

	// CloudSave_Utils' AES leaves the text as it is, so Mail and Data arrive plain; Password is the MD5
	// of the password and DataMD5 the MD5 of the save with the game's salt, both kept as sent.
	string Answer(NameValueCollection f)
	{
		if (f["Hash"] != gameHash)
			return "<ERROR=tCloudErrorWrongGameHash>";
		string action = f["Action"];
		if (action == "OpenSSLSession")
			return "<SESSION_ID=" + Guid.NewGuid().ToString("N") + "><PUBLIC_MODULUS=" + Convert.ToBase64String(publicKey.Modulus) +
				"><PUBLIC_EXPONENT=" + Convert.ToBase64String(publicKey.Exponent) + ">";

		string mail = f["Mail"] ?? string.Empty;
		Account a;
		accounts.TryGetValue(mail, out a);
		if (action == "Register")
		{
			if (a != null)
				return "<ERROR=tCloudErrorEmailAlreadyRegistered>";
			a = new Account { id = (uint)accounts.Count + 1, password = f["Password"] };
			accounts[mail] = a;
			return LoginOK(a);
		}
		if (a == null)
			return "<ERROR=tCloudErrorUnknownEmail>";
		if (action == "SendResetPassword")
		{
			resetMails.Add(mail);
			return "<RESET_OK>";
		}
		if (a.password != f["Password"])
			return "<ERROR=tCloudErrorWrongPassword>";

		string saveName = f["SaveName"] ?? string.Empty;
		string[] save;
		a.saves.TryGetValue(saveName, out save);
		switch (action)
		{
		case "Login":
			// With the local save's MD5 the game gets the cloud save, or only its MD5 when they match.
			if (f["DataMD5"] == null)
				return LoginOK(a);
			if (save != null && save[1] == f["DataMD5"])
				return LoginOK(a) + "<DATA_MD5>" + save[1] + "</DATA_MD5>";
			return LoginOK(a) + SaveData(save);
		case "LoadGameSave":
			return SaveData(save);
		case "StoreGameSave":
			a.saves[saveName] = new string[] { f["Data"] ?? string.Empty, f["DataMD5"] ?? string.Empty };
			return "<STORE_OK>";
		case "ChangePassword":
			a.password = f["NewPassword"];
			return "<CHANGE_OK>";
		}
		return "<ERROR=tCloudErrorUnknownAction>";
	}

	string LoginOK(Account a)
	{
		return "<LOGIN_OK><ACCOUNT_ID=" + a.id + "><MIN_SAVE_DELAY=" + minSaveDelay + ">";
	}

	string SaveData(string[] save)
	{
		return save == null ? "<SAVE_DATA></SAVE_DATA><DATA_MD5></DATA_MD5>" : "<SAVE_DATA>" + save[0] + "</SAVE_DATA><DATA_MD5>" + save[1] + "</DATA_MD5>";
	}
}
