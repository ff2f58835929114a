// Stand-in for Unity's WWW: a real HTTP GET, or POST of a WWWForm's fields. It waits for the answer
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
		byte[] data;
		string err;
		bool finished;

		public string url { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			request = client.GetAsync(url);
		}

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			var content = new FormUrlEncodedContent(form.fields);
			var message = new HttpRequestMessage(HttpMethod.Post, url) { Content = content };
			foreach (var h in form.headers) message.Headers.TryAddWithoutValidation(h.Key, h.Value);
			request = client.SendAsync(message);
		}

		void Finish()
		{
			if (finished) return;
			finished = true;
			try
			{
				HttpResponseMessage response = request.GetAwaiter().GetResult();
				data = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				body = System.Text.Encoding.UTF8.GetString(data);
				if (!response.IsSuccessStatusCode) err = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				err = e.GetBaseException().Message;
				data = new byte[0];
				body = "";
			}
		}

		public bool isDone { get { Finish(); return true; } }
		public string text { get { Finish(); return body; } }
		public byte[] bytes { get { Finish(); return data; } }
		public string error { get { Finish(); return err; } }
		public float progress { get { return isDone ? 1f : 0f; } }

		public void Dispose() { }

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s.Replace("+", " ")); }
	}
}
