// Stand-in for the game engine: WWW and WWWForm, real HTTP requests. Every request goes to the base
// URL of the GAME_WWW_BASE_URL setting (this machine), keeping the URL's path and query.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			m_Fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}

	/// <summary>
	/// A GET, or a form POST when a form is given. The request completes before the constructor
	/// returns, as on a fast network; a coroutine that yields it resumes in the next frame.
	/// </summary>
	public sealed class WWW
	{
		private static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		private Texture2D m_Texture;

		public static string BaseUrl { get; set; } = Environment.GetEnvironmentVariable("GAME_WWW_BASE_URL") ?? "http://127.0.0.1:8765";

		public string url { get; private set; }
		public string text { get; private set; } = string.Empty;
		public string error { get; private set; }
		public bool isDone { get; private set; }

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			Uri original = new Uri(url);
			Uri target = new Uri(new Uri(BaseUrl), original.PathAndQuery);
			try
			{
				HttpResponseMessage response = form == null
					? s_Client.GetAsync(target).GetAwaiter().GetResult()
					: s_Client.PostAsync(target, new FormUrlEncodedContent(form.m_Fields)).GetAwaiter().GetResult();
				text = Encoding.UTF8.GetString(response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult());
				if (!response.IsSuccessStatusCode)
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
			isDone = true;
		}

		/// <summary>
		/// The downloaded image; blank, as the engine has no pixels to show.
		/// </summary>
		public Texture2D texture
		{
			get { return m_Texture ?? (m_Texture = new Texture2D { name = url }); }
		}
	}
}
