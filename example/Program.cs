// Plays Unity's part: starts the game at the Splash scene and runs it on typed commands, one a
// line, from the file named as the argument or from standard input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using MadLevelManager;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main(string[] args)
	{
		Start(Environment.GetEnvironmentVariable("DATA_DIR") ?? "save");
		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		string line;
		while (!Engine.QuitRequested && (line = input.ReadLine()) != null) Execute(line);
	}

	/// <summary>Settings from the environment, the scenes, then the Splash scene.</summary>
	public static void Start(string dataDir)
	{
		string sdk = Environment.GetEnvironmentVariable("ANDROID_SDK");
		Engine.Configure(dataDir, Environment.GetEnvironmentVariable("DEVICE_MODEL"), sdk == null ? 28 : int.Parse(sdk));
		// The game's show build (SaveDataManager.TGS_VER), chosen at start as the build would be.
		SaveDataManager.TGS_VER = Environment.GetEnvironmentVariable("TGS_VER") == "1";
		Scenes.Register();
		MadLevel.LoadLevelByName("Splash");
		Engine.Run(0);
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static GameObject Find(string path)
	{
		return Engine.Lookup(path) ?? throw new ArgumentException("no object at " + path);
	}

	/// <summary>Runs one command; paths name objects as the scene builders made them.</summary>
	public static void Execute(string line)
	{
		string[] w = line.Trim().Split(' ');
		// A path may hold spaces ("Main Camera"): the words up to the command's own arguments.
		string Path(int trailing) { return string.Join(" ", w.Skip(1).Take(w.Length - 1 - trailing)); }
		try {
			switch (w[0]) {
			case "wait": Engine.Run(Number(w[1])); break;
			case "press": Press(w); break;
			case "tap": Engine.TouchDown(Find(Path(0))); Engine.TouchUp(); break;
			case "hold": Engine.TouchDown(Find(Path(1))); Engine.Run(Number(w.Last())); Engine.TouchUp(); break;
			case "drag":
				Engine.TouchDown(Find(Path(2)));
				Engine.Run(0);
				Engine.TouchMove(Number(w[w.Length - 2]), Number(w[w.Length - 1]));
				Engine.Run(0);
				Engine.TouchUp();
				break;
			case "enter": Engine.BeginContact(Find(w[1]), Find(w[2])); break;
			case "exit": Engine.EndContact(Find(w[1]), Find(w[2])); break;
			case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
			case "pause": Engine.Pause(true); break;
			case "resume": Engine.Pause(false); break;
			case "gesture": MultiStrokeBehaviour.Recognise(w[1]); break;
			case "icon": Icon(Path(0)); break;
			case "show": Show(Path(0)); break;
			case "quit": Engine.QuitRequested = true; break;
			case "": break;
			default: Console.WriteLine("unknown command: " + w[0]); break;
			}
		} catch (ArgumentException e) {
			Console.WriteLine(e.Message);
		}
	}

	/// <summary>A UI button or an outside SDK's callback: PATH METHOD [ARG].</summary>
	static void Press(string[] w)
	{
		GameObject target = Engine.Lookup(string.Join(" ", w.Skip(1).Take(w.Length - 2)));
		if (target != null) {
			Engine.SendMessage(target, w[w.Length - 1]);
			return;
		}
		string last = w[w.Length - 1];
		object arg = int.TryParse(last, out int i) ? i
			: float.TryParse(last, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? (object)f : last;
		Engine.SendMessage(Find(string.Join(" ", w.Skip(1).Take(w.Length - 3))), w[w.Length - 2], arg);
	}

	static void Icon(string levelName)
	{
		var manager = UnityEngine.Object.FindObjectOfType<LevelSerectManagerScript>();
		var level = MadLevel.activeConfiguration.FindLevelByName(levelName);
		if (manager == null) throw new ArgumentException("icon works on Level Select only");
		if (level == null) throw new ArgumentException("no level named " + levelName);
		var icon = new GameObject("Icon " + levelName).AddComponent<MadLevelIcon>();
		icon.level = level;
		Engine.SendMessage(manager.gameObject, "OnLevelLoad", icon);
	}

	static void Show(string path)
	{
		GameObject go = Find(path);
		string line = $"{path}: active {go.activeInHierarchy}, position {go.transform.position}";
		var text = Engine.Existing<Text>(go);
		var image = Engine.Existing<Image>(go);
		var sprite = Engine.Existing<SpriteRenderer>(go);
		if (text != null) line += $", text \"{text.text}\", colour {text.color}";
		else if (image != null) line += $", colour {image.color}";
		if (sprite != null) line += $", sprite {sprite.sprite?.name}, colour {sprite.color}";
		Engine.Print(line);
	}
}
