// Stand-in for the Unity engine (not rebuilt): WWW – a real HTTP request, done synchronously, sent to the server named by GAME_SERVER.
using System;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

		public string text = "";

		public WWW(string url) : this(url, null)
		{
		}

		// GET, or POST of the form's fields; scheme, host and port are replaced by GAME_SERVER (unset: no request).
		public WWW(string url, WWWForm form)
		{
			string server = Environment.GetEnvironmentVariable("GAME_SERVER");
			if (string.IsNullOrEmpty(server)) {
				return;
			}
			int start = url.IndexOf("://");
			int rest = url.IndexOfAny(new[] { '/', '?' }, start < 0 ? 0 : start + 3);
			string target = server.TrimEnd('/') + (rest < 0 ? "/" : url.Substring(rest));
			try {
				HttpResponseMessage response = form == null
					? client.GetAsync(target).Result
					: client.PostAsync(target, new FormUrlEncodedContent(form.fields)).Result;
				if (response.IsSuccessStatusCode) {
					text = response.Content.ReadAsStringAsync().Result;
				}
			} catch (Exception) {
				// A failed request leaves the text empty.
			}
		}

		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}
	}
}
