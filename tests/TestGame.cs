using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one shared scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game started as the player starts it, on fresh saved prefs, with what it prints captured.
/// </summary>
public sealed class TestGame : IDisposable
{
	/// <summary>
	/// The classes whose static state lives for a whole start of the game.
	/// </summary>
	private static readonly Type[] s_StaticState =
	{
		typeof(GameData), typeof(MenuMain), typeof(MenuShop), typeof(MenuMysteryCard), typeof(MenuResurrection),
		typeof(KidozRewardedAds), typeof(AnimationSpeedController), typeof(AudioManager),
		typeof(Heyzap.HZIncentivizedAd), typeof(Heyzap.HZInterstitialAd), typeof(AVAndroidInterface.PushNotifications)
	};

	private readonly TextWriter m_Console = Console.Out;
	private readonly StringWriter m_Output = new StringWriter();

	public readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".json");
	public NMenuManager Menus { get; private set; }

	/// <summary>
	/// A fresh start; with buildScene false, only the prefs and the game's state are fresh.
	/// </summary>
	public TestGame(bool buildScene = true)
	{
		PlayerLoop.Reset();
		PlayerPrefs.FilePath = PrefsFile;
		ResetStatics();
		Console.SetOut(m_Output);
		if (buildScene)
		{
			Menus = GameScene.Build();
			PlayerLoop.RunFrame(Program.FrameTime);
		}
	}

	/// <summary>
	/// A new start of the game on the prefs saved so far.
	/// </summary>
	public void Restart()
	{
		PlayerLoop.Reset();
		PlayerPrefs.FilePath = PrefsFile;
		ResetStatics();
		Menus = GameScene.Build();
		PlayerLoop.RunFrame(Program.FrameTime);
	}

	/// <summary>
	/// What the game printed so far: its log lines, analytics events and opened URLs.
	/// </summary>
	public string Output
	{
		get { return m_Output.ToString(); }
	}

	public string[] Stack
	{
		get { return Menus.MenuStack.Select(m => m.GetType().Name).ToArray(); }
	}

	public void Wait(float seconds)
	{
		Program.Wait(seconds);
	}

	public void Tap(string button)
	{
		Assert.True(Program.Tap(Menus, button), "no single active button " + button + "\n" + Output);
	}

	public void Back()
	{
		Input.SimulateKeyDown(KeyCode.Escape);
		PlayerLoop.RunFrame(Program.FrameTime);
	}

	/// <summary>
	/// The main menu after its loading bar and slide-in.
	/// </summary>
	public void PastLoading()
	{
		Wait(7f);
	}

	public void Dispose()
	{
		Console.SetOut(m_Console);
		File.Delete(PrefsFile);
	}

	/// <summary>
	/// The static state as the first start left it; the runtime runs a class's initializers once
	/// per process, so each start restores these and reads the saved amounts as GameData does.
	/// </summary>
	private static Dictionary<FieldInfo, object> s_StartValues;

	private static void ResetStatics()
	{
		if (s_StartValues == null)
		{
			s_StartValues = s_StaticState
				.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Where(f => !f.IsLiteral && !f.IsInitOnly)
				.ToDictionary(f => f, f => f.GetValue(null));
		}
		foreach (KeyValuePair<FieldInfo, object> start in s_StartValues)
			start.Key.SetValue(null, start.Value);

		GameData.CoinsToSpend = PlayerData.Coins;
		GameData.GemsToSpend = PlayerData.Gems;
		GameData.HelmetQuantity = PlayerData.Helmet;
		GameData.SuperBoostQuantity = PlayerData.SuperBoost;
		GameData.DeathRocketQuantity = PlayerData.DeathRocket;
		GameData.MagnetLevel = PlayerData.Magnet;
		GameData.GliderLevel = PlayerData.Glider;
		GameData.DoubleJumpLevel = PlayerData.DoubleJump;
		GameData.ScoreDoublerLevel = PlayerData.ScoreDoubler;
	}
}
