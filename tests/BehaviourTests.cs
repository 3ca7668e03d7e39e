/*
 * Tests for small game scripts driven by the frame loop and the engine's messages, and for the
 * textures AVSmartMaterial shares. Most tests run inside a TestGame and move time with
 * PlayerLoop.RunFrame, so each expected value follows from the frame lengths passed there. Tests
 * that change shared statics (Resources.RootPath, Screen size, the current culture) save them
 * first and put them back in finally. Tests that check printed text read it from TestGame.Output.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The small scripts the engine runs by its messages, and the shared textures.
/// </summary>
public class BehaviourTests
{
	/// <summary>
	/// Gives the material a fresh Material and loads the named texture into it; the tests compare
	/// mainTexture by reference to see whether a texture is shared.
	/// </summary>
	private static AVSmartMaterial Loaded(string texture)
	{
		AVSmartMaterial material = new AVSmartMaterial { TexturePath = texture, Mat = new Material() };
		material.Load();
		return material;
	}

	[Fact]
	public void SmartMaterialsShareATextureUntilItsLastUserUnloads()
	{
		string root = Resources.RootPath;
		// A new name on each run, so no texture another test loaded under the same name can be
		// handed back.
		string name = "Sky" + Guid.NewGuid().ToString("N");
		Resources.RootPath = Directory.CreateTempSubdirectory().FullName;
		File.WriteAllText(Path.Combine(Resources.RootPath, name + ".png"), "");
		try
		{
			AVSmartMaterial a = Loaded(name), b = Loaded(name);
			Texture sky = a.Mat.mainTexture;
			Assert.Equal(name, sky.name);
			Assert.Same(sky, b.Mat.mainTexture);
			a.Load();
			a.Unload();
			Assert.Null(a.Mat.mainTexture);

			// b still counts: a new user gets the same texture after the engine drops its assets.
			Resources.UnloadUnusedAssets();
			AVSmartMaterial c = Loaded(name);
			Assert.Same(sky, c.Mat.mainTexture);

			// The count reaches zero: the next user reads it from Resources again.
			b.Unload();
			c.Unload();
			Resources.UnloadUnusedAssets();
			// A different texture object comes back only after b and c have unloaded and unused
			// assets are dropped, so a's single Unload released a's whole share.
			Assert.NotSame(sky, Loaded(name).Mat.mainTexture);
		}
		finally
		{
			Directory.Delete(Resources.RootPath, true);
			Resources.RootPath = root;
		}
	}

	[Fact]
	public void ResourceManagerPrefabAndMeshFindWhatTheyName()
	{
		using (new TestGame(false))
		{
			BMXResourceManager first = new GameObject("First").AddComponent<BMXResourceManager>();
			BMXResourceManager second = new GameObject("Second").AddComponent<BMXResourceManager>();
			// The latest BMXResourceManager becomes Instance; once it is destroyed, Instance falls
			// back to the one still alive.
			Assert.Same(second, BMXResourceManager.Instance);
			UnityEngine.Object.Destroy(second.gameObject);
			Assert.Same(first, BMXResourceManager.Instance);

			AVSmartPrefab prefab = new GameObject("Prefab").AddComponent<AVSmartPrefab>();
			Assert.Null(prefab.GetPrefab());
			prefab.prefabName = "Powerups/Jetpack";
			Assert.NotNull(prefab.GetPrefab().GetComponent<JetpackParticles>());
			prefab.Unload();
			Assert.Null(prefab.prefabObject);

			Assert.Equal("Unset", new AVSmartMesh().ToString());
			Assert.Equal("Meshes/Bike", new AVSmartMesh { MeshPath = "Meshes/Bike" }.ToString());
		}
	}

	/// <summary>
	/// Four sections give a step of 1/4 of the range and two give a step of 1/2, as the expected
	/// values below show.
	/// </summary>
	private static AutoScroll Scroller(int sections)
	{
		AutoScroll scroll = GameplayTests.Add<AutoScroll>();
		scroll.NumberOfScrollSections = sections;
		scroll.TimeToScroll = 0.5f;
		scroll.TimeBetweenScrolls = 1f;
		return scroll;
	}

	[Fact]
	public void AutoScrollEasesToTheNextSectionUntilTheUserScrolls()
	{
		using (new TestGame(false))
		{
			AutoScroll scroll = Scroller(4);
			scroll.scrollView.Value = 0.9f;
			PlayerLoop.RunFrame(0.25f);
			Assert.Equal(0f, scroll.scrollView.Value);
			for (int frame = 0; frame < 4; frame++)
				PlayerLoop.RunFrame(0.25f);
			// After four more quarter-second frames the view is at 0.125, halfway to the next
			// section at 0.25; one frame later it is there.
			Assert.Equal(0.125f, scroll.scrollView.Value);
			PlayerLoop.RunFrame(0.25f);
			Assert.Equal(0.25f, scroll.scrollView.Value);

			// A user scroll holds for a whole TimeBetweenScrolls, then the next step starts from it.
			scroll.scrollView.Value = 0.6f;
			for (int frame = 0; frame < 3; frame++)
				PlayerLoop.RunFrame(0.25f);
			Assert.Equal(0.6f, scroll.scrollView.Value);
			PlayerLoop.RunFrame(0.25f);
			// The value is 0.55, midway between 0.6 and 0.5; the 5 compares the two values to five
			// decimal places.
			Assert.Equal(0.55f, scroll.scrollView.Value, 5);
		}
	}

	[Fact]
	public void AutoScrollTurnsBackAtBothEnds()
	{
		using (new TestGame(false))
		{
			AutoScroll scroll = Scroller(2);
			PlayerLoop.RunFrame(0.5f);
			float[] seen = new float[6];
			for (int step = 0; step < seen.Length; step++)
			{
				PlayerLoop.RunFrame(0.5f);
				PlayerLoop.RunFrame(0.5f);
				seen[step] = scroll.scrollView.Value;
			}
			// With steps of 0.5 the view climbs to 1, turns back down to 0 and climbs again.
			Assert.Equal(new[] { 0.5f, 1f, 0.5f, 0f, 0.5f, 1f }, seen);
		}
	}

	[Fact]
	public void FlashSpriteShowsOneObjectAtATimeInTurn()
	{
		using (new TestGame(false))
		{
			FlashSprite flash = new GameObject("Flash").AddComponent<FlashSprite>();
			GameObject[] buttons = { new GameObject("A"), new GameObject("B"), new GameObject("C") };
			flash.ButtonsToFlashBetween = buttons;
			string shown = "";
			for (int frame = 0; frame < 6; frame++)
			{
				PlayerLoop.RunFrame(0.3f);
				shown += string.Concat(buttons.Where(b => b.activeSelf).Select(b => b.name));
			}
			// Each 0.3 s frame records the active objects: "ABBCCA" means exactly one is shown per
			// frame, each for two frames, wrapping from C back to A.
			Assert.Equal("ABBCCA", shown);
		}
	}

	[Fact]
	public void FPSCounterSitsInTheCornerAndCountsFrames()
	{
		int width = Screen.width, height = Screen.height;
		Screen.width = 1280;
		Screen.height = 720;
		try
		{
			using (new TestGame(false))
			{
				tk2dTextMesh label = new GameObject("FPS").AddComponent<tk2dTextMesh>();
				label.transform.position = new Vector3(1f, 1f, 5f);
				label.gameObject.AddComponent<FPSCounter>();
				// Seventeen frames of 1/32 s give a count of 32 frames per second.
				for (int frame = 0; frame < 17; frame++)
					PlayerLoop.RunFrame(1f / 32f);
				// The label keeps its z and moves to the lower-left corner: -6.4 and -3.6 are 1280
				// and 720 halved and then divided by 100.
				Assert.Equal(new Vector3(-6.4f, -3.6f, 5f), label.transform.position);
				Assert.Equal("FPS: 32", label.text);
			}
		}
		finally
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	[Fact]
	public void ButtonSoundPlaysTheClickOfItsKindWhileEnabled()
	{
		using (new TestGame())
		{
			GameObject button = new GameObject("Button");
			// The object stays inactive until uiItem and ButtonType are set, so the controller
			// becomes active with both already in place.
			button.SetActive(false);
			ButtonSoundController sound = button.AddComponent<ButtonSoundController>();
			sound.uiItem = button.AddComponent<tk2dUIItem>();
			sound.ButtonType = ButtonSoundController.BUTTON_TYPE.BACK_BUTTON;
			button.SetActive(true);
			button.SendMessage("OnMouseUpAsButton");
			Assert.Same(GameAudioController.Instance.BackUIClick, GameplayTests.LastSound());

			sound.enabled = false;
			AudioManager.Manager.GetComponent<AudioSource>().clip = null;
			button.SendMessage("OnMouseUpAsButton");
			Assert.Null(GameplayTests.LastSound());

			sound.ButtonType = ButtonSoundController.BUTTON_TYPE.STANDARD_BUTTON;
			sound.enabled = true;
			button.SendMessage("OnMouseUpAsButton");
			Assert.Same(GameAudioController.Instance.StandardUIClick, GameplayTests.LastSound());
		}
	}

	[Fact]
	public void SmallBehavioursDoWhatTheirCommentsSay()
	{
		int height = Screen.height;
		CultureInfo culture = CultureInfo.CurrentCulture;
		Screen.height = 1120;
		// The invariant culture makes the thousands separator a comma, as in 12,345.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		try
		{
			using (TestGame game = new TestGame(false))
			{
				ScoreboardScore board = new GameObject("Scoreboard").AddComponent<ScoreboardScore>();
				board.texts = new[] { new GameObject("A").AddComponent<tk2dTextMesh>(), new GameObject("B").AddComponent<tk2dTextMesh>() };
				AdAdjuster ad = GameplayTests.Add<AdAdjuster>();
				SendToFlashScript flash = new GameObject("Anything").AddComponent<SendToFlashScript>();
				GameData.BestScore = 12345;
				PlayerLoop.RunFrame(0.1f);
				Assert.All(board.texts, t => Assert.Equal("Hi-Score:  12,345", t.text));
				Assert.Equal(new Vector3(0f, 0.25f, 0f), ad.holder.transform.localPosition);
				Assert.Equal("SendToFlashScript", flash.gameObject.name);
				Assert.Equal(1133, new GameObject("UI Root").AddComponent<NGUIResolutionManager>().GetComponent<UIRoot>().manualHeight);

				new AVStopWatchProfiler("Tiles").Stop();
				// The pattern allows digits, a dot, E and a minus, so a very short time printed in
				// exponent form still matches.
				Assert.Matches(@"Profiler Stopping \[Tiles\]: [\d.E-]+ ms", game.Output);
			}
		}
		finally
		{
			Screen.height = height;
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void StopWatchProfilerPrintsMilliseconds()
	{
		using (TestGame game = new TestGame(false))
		{
			AVStopWatchProfiler profiler = new AVStopWatchProfiler("Sleep");
			Thread.Sleep(50);
			profiler.Stop();
			float ms = float.Parse(Regex.Match(game.Output, @"\[Sleep\]: (\S+) ms").Groups[1].Value, CultureInfo.InvariantCulture);
			Assert.InRange(ms, 45f, 1000f);
		}
	}
}
