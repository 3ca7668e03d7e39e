// Stand-in for the game engine: time, screen, log, application, device, input and saved prefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static int frameCount { get; private set; }

		// The player runs on game time, so the device's clock is the same clock.
		public static float realtimeSinceStartup
		{
			get { return time; }
		}

		internal static void Advance(float dt)
		{
			deltaTime = dt;
			time += dt;
			frameCount++;
		}

		internal static void Reset()
		{
			time = 0f;
			deltaTime = 0f;
			frameCount = 0;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Set by the player; a portrait phone by default.
		/// </summary>
		public static int width { get; set; } = 720;
		public static int height { get; set; } = 1280;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("ERROR: " + message);
		}
	}

	public static class Application
	{
		/// <summary>
		/// The project's settings; the player sets them.
		/// </summary>
		public static string productName { get; set; } = string.Empty;
		public static string version { get; set; } = string.Empty;

		/// <summary>
		/// The device's browser or store: the URL is printed.
		/// </summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
		}
	}

	public static class SystemInfo
	{
		public static string deviceModel
		{
			get { return RuntimeInformation.OSArchitecture + " " + Environment.MachineName; }
		}

		public static string operatingSystem
		{
			get { return RuntimeInformation.OSDescription; }
		}
	}

	public static class Input
	{
		private static readonly HashSet<KeyCode> s_Pressed = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();

		/// <summary>
		/// True during the frame after the key was pressed.
		/// </summary>
		public static bool GetKeyDown(KeyCode key)
		{
			return s_Down.Contains(key);
		}

		/// <summary>
		/// The device presses the key; scripts see it in the next frame.
		/// </summary>
		public static void SimulateKeyDown(KeyCode key)
		{
			s_Pressed.Add(key);
		}

		internal static void BeginFrame()
		{
			s_Down.Clear();
			s_Down.UnionWith(s_Pressed);
			s_Pressed.Clear();
		}
	}

	/// <summary>
	/// Kept in a JSON file: loaded on first use, written on Save.
	/// </summary>
	public static class PlayerPrefs
	{
		private sealed class Store
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		private static Store s_Store;
		private static string s_FilePath = Environment.GetEnvironmentVariable("GAME_PREFS_FILE") ?? "PlayerPrefs.json";

		/// <summary>
		/// Setting it forgets the loaded values: the next use reads that file, as a new start would.
		/// </summary>
		public static string FilePath
		{
			get { return s_FilePath; }
			set
			{
				s_FilePath = value;
				s_Store = null;
			}
		}

		private static Store Prefs
		{
			get
			{
				if (s_Store == null)
					s_Store = File.Exists(s_FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(s_FilePath)) : new Store();
				return s_Store;
			}
		}

		public static int GetInt(string key)
		{
			return Prefs.Ints.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			Prefs.Strings.Remove(key);
			Prefs.Ints[key] = value;
		}

		public static string GetString(string key)
		{
			return GetString(key, string.Empty);
		}

		public static string GetString(string key, string defaultValue)
		{
			return Prefs.Strings.TryGetValue(key, out string value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Prefs.Ints.Remove(key);
			Prefs.Strings[key] = value;
		}

		public static bool HasKey(string key)
		{
			return Prefs.Ints.ContainsKey(key) || Prefs.Strings.ContainsKey(key);
		}

		public static void Save()
		{
			File.WriteAllText(s_FilePath, JsonSerializer.Serialize(Prefs, new JsonSerializerOptions { WriteIndented = true }));
		}
	}
}
