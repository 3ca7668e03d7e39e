/*
 * Points the game's request base URL at a free loopback port for each test. The port is served
 * either by a GameServer or by an HttpListener that answers from a function. House ads, the rate
 * prompt and push-token registration are then checked through taps and the game's logged output.
 * Each test opens Local before TestGame, so the game starts against that URL, and Local's Dispose
 * puts the saved base URL back. Lines filters the output by prefix, and OpenSlot reads the image
 * name that the settings screen's house-ad renderer shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>
/// House ads, the rate prompt and push registration, against a server on a free loopback port.
/// </summary>
public class NetworkTests
{
	/// <summary>
	/// Every request of the game goes to a free 127.0.0.1 port while this lives.
	/// </summary>
	private sealed class Local : IDisposable
	{
		/// <summary>
		/// Field initializers run before the constructor body, so this captures the URL before
		/// PointAtFreePort changes it.
		/// </summary>
		private readonly string m_SavedBaseUrl = WWW.BaseUrl;
		private readonly HttpListener m_Listener;
		public readonly GameServer Game;

		/// <summary>
		/// The game server stand-in.
		/// </summary>
		public Local()
		{
			Game = new GameServer();
			// BaseUrl already points at the returned port when the server starts on it.
			Game.Start(PointAtFreePort());
		}

		/// <summary>
		/// A server answering each path with answer(path), an error where that is null; with no
		/// answer nothing listens.
		/// </summary>
		public Local(Func<string, string> answer)
		{
			// BaseUrl is set even when nothing will listen, so the game's requests go to a port
			// with no server.
			PointAtFreePort();
			if (answer == null)
				return;
			m_Listener = new HttpListener();
			// HttpListener prefixes must end in a slash.
			m_Listener.Prefixes.Add(WWW.BaseUrl + "/");
			m_Listener.Start();
			// Requests are served one at a time on a pool thread while the listener runs.
			Task.Run(() =>
			{
				while (m_Listener.IsListening)
				{
					HttpListenerContext context = m_Listener.GetContext();
					string body = answer(context.Request.Url.AbsolutePath);
					// A null answer becomes a 500 whose body is error, and any other answer
					// becomes a 200 carrying that text.
					context.Response.StatusCode = body == null ? 500 : 200;
					byte[] bytes = Encoding.UTF8.GetBytes(body ?? "error");
					context.Response.OutputStream.Write(bytes, 0, bytes.Length);
					context.Response.Close();
				}
			});
		}

		private static int PointAtFreePort()
		{
			// Port 0 lets the system pick a free port. It is read back and released so the server
			// can bind it, and BaseUrl is set to it.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			WWW.BaseUrl = "http://127.0.0.1:" + port;
			return port;
		}

		public void Dispose()
		{
			if (Game != null)
				Game.Stop();
			if (m_Listener != null)
				m_Listener.Close();
			WWW.BaseUrl = m_SavedBaseUrl;
		}
	}

	private static string[] Lines(TestGame game, string start)
	{
		// Output is split on newlines with trailing carriage returns dropped, so the prefixes
		// match under either line ending.
		return game.Output.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.StartsWith(start)).ToArray();
	}

	/// <summary>
	/// Opens the settings screen and gives the image that its house-ad slot shows.
	/// </summary>
	private static string OpenSlot(TestGame game)
	{
		game.Tap("Settings");
		game.Wait(1f);
		Texture image = UnityEngine.Object.FindObjectOfType<AVAdRenderer>().GetComponent<Renderer>().material.mainTexture;
		// Only the text after the last slash is kept, so a URL gives just its file name. With no
		// slash, -1 + 1 = 0 keeps the whole name, and no texture gives null.
		return image == null ? null : image.name.Substring(image.name.LastIndexOf('/') + 1);
	}

	[Fact]
	public void HouseAdShowsItsImageAndOpensItsStorePage()
	{
		using (Local server = new Local())
		using (TestGame game = new TestGame())
		{
			game.PastLoading();
			// With the server's default ads, the slot shows adone.png, and a tap logs the click
			// and opens that ad's store page.
			Assert.Equal("adone.png", OpenSlot(game));
			game.Tap("HouseAd");
			Assert.Contains("Analytics: houseads / clicked / MainMenu / 0", game.Output);
			Assert.Contains("OpenURL: market://details?id=com.example.houseadone", game.Output);
		}
	}

	[Fact]
	public void RatePromptOpensTheStorePageOrAFeedbackMail()
	{
		// Product name and version are global, so they are saved here and put back in finally even
		// when an assert fails.
		string productName = Application.productName, version = Application.version;
		Application.productName = AVAppConstants.appReferralName;
		Application.version = "1.2";
		try
		{
			using (Local server = new Local())
			using (TestGame game = new TestGame())
			{
				game.PastLoading();
				AVRatingsManager ratings = UnityEngine.Object.FindObjectOfType<AVRatingsManager>();
				ratings.AskToRate();
				// Yes opens the store page. No, then Yes, opens one feedback mail whose subject
				// and body are percent-encoded, so no space is left in the URL, and no dialog
				// stays open.
				game.Tap("YesButton");
				Assert.Contains("OpenURL: market://details?id=com.ixnono.princessrungame", game.Output);

				ratings.AskToRate();
				game.Tap("NoButton");
				game.Tap("YesButton");
				string mail = Assert.Single(Lines(game, "OpenURL: mailto:"));
				Assert.StartsWith("OpenURL: mailto:support@ixnono.com?subject=Princess%20run%20%28version%3A%201.2%29&body=Device%3A%20", mail);
				Assert.DoesNotContain(" ", mail.Substring("OpenURL: ".Length));
				Assert.False(AVMsgBox.IsShowingDialog());
			}
		}
		finally
		{
			Application.productName = productName;
			Application.version = version;
		}
	}

	[Fact]
	public void StartRegistersThePushTokenOnceWithAnMd5Query()
	{
		using (Local server = new Local())
		using (TestGame game = new TestGame())
		{
			game.Wait(1f);
			// Exactly one token is kept, under the device token, with p set to D, c to the local
			// UTC offset in whole hours, and v and u empty.
			KeyValuePair<string, IReadOnlyDictionary<string, string>> kept = Assert.Single(server.Game.Tokens);
			Assert.Equal(PlayerPrefs.GetString("device_push_token"), kept.Key);
			Assert.Equal("D", kept.Value["p"]);
			Assert.Equal(TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).Hours.ToString(), kept.Value["c"]);
			Assert.Equal("", kept.Value["v"]);
			Assert.Equal("", kept.Value["u"]);

			// The POST's query is the MD5 of the pairs as a GET string, in the order they were sent.
			string post = Assert.Single(Lines(game, "POST /api"));
			// The form is the text after " form=" on the logged line. The query is the lowercase
			// hex MD5 of its UTF-8 bytes, so a change to the pairs or their order changes the
			// hash.
			string form = post.Substring(post.IndexOf(" form=") + 6);
			Assert.Equal("_f=user/pushToken&t=" + kept.Key + "&p=D&c=" + kept.Value["c"] + "&v=&u=", form);
			Assert.Contains(" query=" + Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(form))) + " ", post);
			Assert.True(PlayerPrefs.HasKey("push_token"));
		}
	}

	[Fact]
	public void PushTokenIsSentAgainOnlyWhenTheDeviceHandsItOver()
	{
		using (Local server = new Local())
		using (TestGame game = new TestGame())
		{
			game.Wait(1f);
			// Initializing again in the same run sends nothing new: there is still one POST.
			DalvaTra.AVPushNotificationManager.Instance.Initialize();
			game.Wait(1f);
			Assert.Single(Lines(game, "POST /api"));

			// A new start hands the token over again: it is removed first, then registered anew.
			game.Restart();
			game.Wait(1f);
			string[] posts = Lines(game, "POST /api");
			// Three POSTs in all: the first run's, then a removal and a fresh registration, which
			// leave one kept token.
			Assert.Equal(3, posts.Length);
			Assert.Contains("form=_f=user/removePushToken&t=", posts[1]);
			Assert.Contains("form=_f=user/pushToken&t=", posts[2]);
			Assert.Single(server.Game.Tokens);
		}
	}

	[Fact]
	public void FailedRequestsSaveNoPushTokenAndLeaveTheSlotOnTheGamesOwnPage()
	{
		// The server down, then a server answering every request with an error.
		foreach (Func<string, string> answer in new Func<string, string>[] { null, path => null })
		{
			using (Local server = new Local(answer))
			using (TestGame game = new TestGame())
			{
				game.PastLoading();
				// In both cases the request error is logged and neither push key is saved. The
				// slot then has no image, and its tap opens the game's own store page.
				Assert.Contains("AVPHPRequest.PerformRequest Error", game.Output);
				Assert.False(PlayerPrefs.HasKey("push_versionKey"));
				Assert.False(PlayerPrefs.HasKey("push_token"));

				Assert.Null(OpenSlot(game));
				game.Tap("HouseAd");
				Assert.Contains("OpenURL: market://details?id=" + AVAppConstants.AndroidPackageName, game.Output);
			}
		}
	}

	[Fact]
	public void PushRegistrationIsSentAgainAfterAFailedOne()
	{
		bool up = false;
		// The answer reads up on each request, so setting it to true switches the same listener
		// from errors to empty 200 answers.
		using (Local server = new Local(path => up ? "" : null))
		using (TestGame game = new TestGame())
		{
			game.Wait(1f);
			Assert.False(PlayerPrefs.HasKey("push_token"));
			up = true;
			// A new Initialize after the failed one registers again and saves the device token as
			// push_token.
			DalvaTra.AVPushNotificationManager.Instance.Initialize();
			game.Wait(1f);
			Assert.Equal(PlayerPrefs.GetString("device_push_token"), PlayerPrefs.GetString("push_token"));
		}
	}

	[Fact]
	public void SlotHandsOutItsAdsInTurnSkippingTheGamesOwn()
	{
		// Three ads for one slot, with the game's own package in the middle.
		string list = "{\"ads\":[" + Ad("a") + "," + Ad(AVAppConstants.AndroidPackageName) + "," + Ad("b") + "]}";
		using (Local server = new Local(path => path == GameServer.AdListPath ? list : ""))
		using (TestGame game = new TestGame())
		{
			game.PastLoading();
			List<string> shown = new List<string>();
			for (int i = 0; i < 3; i++)
			{
				shown.Add(OpenSlot(game));
				game.Back();
				game.Wait(1f);
			}
			// Each opening takes the next ad, skipping the game's own and wrapping after b back to
			// a.
			Assert.Equal(new[] { "a.png", "b.png", "a.png" }, shown);
		}
	}

	private static string Ad(string package)
	{
		// The image URL ends in the package followed by .png, which OpenSlot reduces to that file
		// name.
		return "{\"slot\":\"MainMenu\",\"package\":\"" + package + "\",\"image\":\"http://ads.example/img/" + package + ".png\"}";
	}
}
