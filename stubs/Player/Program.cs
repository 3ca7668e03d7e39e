// Stand-in for the engine's player: the start of the game. Builds the scene, runs it at a fixed 30
// frames per second of game time and reads one command a line from standard input:
//   tap NAME      press and release the active button of that name (Parent/NAME where names repeat)
//   back          the Android back key
//   wait SECONDS  run that long
//   open NAME     show a menu that only the run's end opens (e.g. open MenuResurrection)
//   show          print the menu stack, the texts of the top menu and of an open dialog, and the buttons
//   quit          end (so does the end of input)
// Settings (environment): GAME_PREFS_FILE (saved prefs, default PlayerPrefs.json), GAME_WWW_BASE_URL
// (where every request goes, default http://127.0.0.1:8765), GAME_SCREEN (WIDTHxHEIGHT, default 720x1280).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public const float FrameTime = 1f / 30f;

	public static int Main(string[] args)
	{
		string screen = Environment.GetEnvironmentVariable("GAME_SCREEN");
		if (!string.IsNullOrEmpty(screen))
		{
			string[] size = screen.Split('x');
			Screen.width = int.Parse(size[0]);
			Screen.height = int.Parse(size[1]);
		}
		Application.productName = AVAppConstants.appReferralName;
		Application.version = CurrentBundleVersion.version;

		NMenuManager manager = GameScene.Build();
		PlayerLoop.RunFrame(FrameTime);

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0)
				continue;
			Console.WriteLine("> " + line);
			string command = line.Split(' ')[0];
			string argument = line.Substring(command.Length).Trim();
			if (command == "quit")
				break;
			else if (command == "tap")
				Tap(manager, argument);
			else if (command == "back")
			{
				Input.SimulateKeyDown(KeyCode.Escape);
				PlayerLoop.RunFrame(FrameTime);
			}
			else if (command == "wait")
				Wait(float.Parse(argument, CultureInfo.InvariantCulture));
			else if (command == "open")
				Open(manager, argument);
			else if (command == "show")
				Show(manager);
			else
				Console.WriteLine("unknown command: " + command);
		}
		PlayerLoop.Quit();
		return 0;
	}

	public static void Wait(float seconds)
	{
		for (int frames = Mathf.RoundToInt(seconds / FrameTime); frames > 0; frames--)
			PlayerLoop.RunFrame(FrameTime);
	}

	/// <summary>
	/// A press and release on the button, then one frame.
	/// </summary>
	public static bool Tap(NMenuManager manager, string name)
	{
		List<GameObject> found = Buttons(Roots(manager)).Where(b => Path(b) == name || Path(b).EndsWith("/" + name)).ToList();
		if (found.Count != 1)
		{
			Console.WriteLine(found.Count == 0 ? "no active button " + name : "ambiguous: " + string.Join(", ", found.Select(Path)));
			return false;
		}
		found[0].SendMessage("OnMouseDown");
		found[0].SendMessage("OnMouseUpAsButton");
		PlayerLoop.RunFrame(FrameTime);
		return true;
	}

	/// <summary>
	/// NAME is the menu's type or field name, with or without "Menu": MenuResurrection, SantaPopup, Death.
	/// </summary>
	public static bool Open(NMenuManager manager, string name)
	{
		string key = name.StartsWith("Menu") ? name.Substring(4) : name;
		FieldInfo field = typeof(NMenuManager).GetFields()
			.FirstOrDefault(f => typeof(IMenu).IsAssignableFrom(f.FieldType) && string.Equals(f.Name.Replace("m_Menu", ""), key, StringComparison.OrdinalIgnoreCase));
		if (field == null)
		{
			Console.WriteLine("no menu " + name);
			return false;
		}
		manager.PushMenu((IMenu)field.GetValue(manager));
		PlayerLoop.RunFrame(FrameTime);
		return true;
	}

	public static void Show(NMenuManager manager)
	{
		Console.WriteLine("menus: " + string.Join(" > ", manager.MenuStack.Select(m => m.name.Replace("m_", ""))));
		IMenu top = manager.TopMenu;
		if (top != null)
			PrintTexts(top.gameObject);
		AVMsgBox dialog = UnityEngine.Object.FindObjectOfType<AVMsgBox>();
		if (dialog != null)
		{
			Console.WriteLine("dialog:");
			PrintTexts(dialog.gameObject);
		}
		List<GameObject> buttons = Buttons(Roots(manager)).ToList();
		Console.WriteLine("buttons: " + string.Join(", ", buttons.Select(b => ShortName(b, buttons))));
	}

	/// <summary>
	/// What the screen shows: the top menu and an open dialog.
	/// </summary>
	private static IEnumerable<GameObject> Roots(NMenuManager manager)
	{
		AVMsgBox dialog = UnityEngine.Object.FindObjectOfType<AVMsgBox>();
		if (dialog != null)
			yield return dialog.gameObject;
		if (manager.TopMenu != null)
			yield return manager.TopMenu.gameObject;
	}

	private static IEnumerable<GameObject> Active(GameObject root)
	{
		if (!root.activeInHierarchy)
			yield break;
		yield return root;
		foreach (Transform child in root.transform)
		{
			foreach (GameObject go in Active(child.gameObject))
				yield return go;
		}
	}

	private static IEnumerable<GameObject> Buttons(IEnumerable<GameObject> roots)
	{
		return roots.SelectMany(Active).Where(go => go.GetComponent<tk2dUIItem>() != null || go.GetComponent<ButtonEventHandler>() != null);
	}

	private static void PrintTexts(GameObject root)
	{
		foreach (GameObject go in Active(root))
		{
			string text = go.GetComponent<tk2dTextMesh>() != null ? go.GetComponent<tk2dTextMesh>().text
				: go.GetComponent<UILabel>() != null ? go.GetComponent<UILabel>().text : null;
			if (!string.IsNullOrEmpty(text))
				Console.WriteLine("  " + Path(go).Substring(Path(root).Length).TrimStart('/') + ": " + text.Replace("\n", " / "));
		}
	}

	private static string Path(GameObject go)
	{
		Transform parent = go.transform.parent;
		return parent == null ? go.name : Path(parent.gameObject) + "/" + go.name;
	}

	/// <summary>
	/// The name, or Parent/NAME where the name repeats.
	/// </summary>
	private static string ShortName(GameObject button, List<GameObject> all)
	{
		if (all.Count(b => b.name == button.name) == 1 || button.transform.parent == null)
			return button.name;
		return button.transform.parent.name + "/" + button.name;
	}
}
