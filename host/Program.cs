// The start: plays the engine's and the device's part. It registers the scenes and prefabs, loads "Ini", then
// reads the player's commands, one a line, from standard input until EOF or "quit".
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Host {
	public const float Frame = 1f / 30;

	public static void Start() {
		Engine.Reset();
		MenuScene.Register();
		BattleScene.Register();
		Engine.Load("Ini");
		Engine.Run(Frame);
	}

	public static int Main(string[] args) {
		string save = args.Length == 2 && args[0] == "--save" ? args[1] : null;
		if (save != null) PlayerPrefs.LoadFile(save);
		Start();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			if (line.Trim().Length == 0) continue;
			try { Console.Write(Exec(line)); }
			catch (FormatException e) { Console.WriteLine(e.Message); }
			if (save != null) PlayerPrefs.SaveFile(save);
		}
		return 0;
	}

	// Runs one command; returns what it shows.
	public static string Exec(string line) {
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (w[0]) {
			case "send":
				if (w.Length < 3) return "usage: send OBJECT METHOD [VALUE]\n";
				GameObject go = Find(w[1]);
				if (go == null) return "no active object " + w[1] + "\n";
				if (w.Length > 3) go.SendMessage(w[2], Convert(go, w[2], string.Join(" ", w.Skip(3))));
				else go.SendMessage(w[2]);
				Engine.Run(Frame);
				return "";
			case "touch":
				TouchPhase phase;
				if (w.Length != 4 || !Enum.TryParse(w[3], true, out phase)) return "usage: touch X Y began|moved|ended\n";
				Engine.Touch(new Vector2(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture)), phase);
				Engine.Run(Frame);
				return "";
			case "key":
				if (w.Length != 2 || w[1] != "escape") return "usage: key escape\n";
				Engine.Key(KeyCode.Escape);
				Engine.Run(Frame);
				return "";
			case "wait":
				float seconds;
				if (w.Length != 2 || !float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return "usage: wait SECONDS\n";
				Wait(seconds);
				return "";
			case "show":
				return Lines(Engine.SceneObjects().Where(g => g.GetComponent<UILabel>() != null && g.GetComponent<UILabel>().text != "")
					.Select(g => Path(g) + ": " + g.GetComponent<UILabel>().text));
			case "prefs":
				return Lines(PlayerPrefs.All.Where(p => w.Length == 1 || w.Skip(1).Contains(p.Key)).Select(p => p.Key + " = " + p.Value));
			case "objects":
				return Lines(Engine.SceneObjects().Where(g => w.Length == 1 || g.tag == w[1]).Select(g => Path(g) + " [" + g.tag + "] " + g.transform.position));
			default:
				return "commands: send OBJECT METHOD [VALUE], touch X Y began|moved|ended, key escape, wait SECONDS, show, prefs [KEY...], objects [TAG], quit\n";
		}
	}

	public static void Wait(float seconds) {
		for (int i = (int)Math.Round(seconds / Frame); i > 0; i--) Engine.Run(Frame);
	}

	// The value typed for a message, as the receiving method's parameter type (int, float or string).
	static object Convert(GameObject go, string method, string value) {
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			foreach (MethodInfo m in Engine.Methods(mb.GetType(), method))
				if (m.GetParameters().Length == 1)
					return System.Convert.ChangeType(value, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture);
		return value;
	}

	// The active object at that name or path; where several match (the level pages are all "LevelPage(Clone)"),
	// the one nearest the middle of the screen, which is the one the player sees.
	public static GameObject Find(string path) {
		return Engine.SceneObjects().Where(g => ("/" + Path(g)).EndsWith("/" + path.TrimStart('/')))
			.OrderBy(g => g.transform.position.magnitude).FirstOrDefault();
	}

	public static string Path(GameObject g) {
		return g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;
	}

	static string Lines(System.Collections.Generic.IEnumerable<string> lines) {
		StringBuilder sb = new StringBuilder();
		foreach (string l in lines) sb.Append(l).Append('\n');
		return sb.ToString();
	}
}
