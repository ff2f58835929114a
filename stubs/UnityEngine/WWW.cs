// Stand-in for Unity's WWW: a real HTTP POST of a WWWForm's fields. It waits for the answer
// the first time it is asked whether it is done, so a run does not depend on how fast the server is.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task<HttpResponseMessage> request;
		string body;
		string err;
		bool finished;


		public WWW(string url, WWWForm form)
		{
			var content = new FormUrlEncodedContent(form.fields);
			var message = new HttpRequestMessage(HttpMethod.Post, url) { Content = content };
			request = client.SendAsync(message);
		}

		void Finish()
		{
			if (finished) return;
			finished = true;
			try
			{
				HttpResponseMessage response = request.GetAwaiter().GetResult();
				body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode) err = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				err = e.GetBaseException().Message;
				body = "";
			}
		}

		public bool isDone { get { Finish(); return true; } }
		public string text { get { Finish(); return body; } }
		public string error { get { Finish(); return err; } }

		public void Dispose() { }

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
	}
}
