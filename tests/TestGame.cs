using System;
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

	private static void ResetStatics()
	{
		foreach (Type type in s_StaticState)
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!field.IsLiteral && !field.IsInitOnly)
					field.SetValue(null, null);
			}
			if (type.TypeInitializer != null)
				type.TypeInitializer.Invoke(null, null);
		}
	}
}
