// Starts the game as the host does, on a first launch, and drives it with the host's commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestHost {
	// A first launch: empty save, the game's static state as at start, a fixed random seed; "Ini" loaded.
	public static void Start(int seed = 1) {
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.seed = seed;
		Relaunch();
	}

	// Opens the game again on the save as it stands, as the phone does: static state as at a new start.
	public static void Relaunch() {
		foreach (KeyValuePair<FieldInfo, object> p in first) p.Key.SetValue(null, p.Value is Array ? ((Array)p.Value).Clone() : p.Value);
		Host.Start();
	}

	// The game's static fields as first initialised (a type initializer cannot be run twice).
	static readonly Dictionary<FieldInfo, object> first = typeof(PublicData).Assembly.GetTypes()
		.Where(t => t.Namespace == null && !t.IsGenericTypeDefinition)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null) is Array ? ((Array)f.GetValue(null)).Clone() : f.GetValue(null));

	// What the game prints while the action runs.
	public static string Output(Action action) {
		TextWriter old = Console.Out;
		StringWriter sw = new StringWriter();
		Console.SetOut(sw);
		try { action(); } finally { Console.SetOut(old); }
		return sw.ToString();
	}

	public static string Run(string command) { return Host.Exec(command); }
	public static void Wait(float seconds) { Host.Wait(seconds); }

	public static void Send(string path, string method, object value = null) {
		GameObject go = GameObject.Find(path);
		Assert.True(go != null, "no active object " + path);
		if (value == null) go.SendMessage(method); else go.SendMessage(method, value);
		Engine.Run(Host.Frame);
	}

	public static string Label(string path) {
		GameObject go = GameObject.Find(path);
		Assert.True(go != null, "no active label " + path);
		return go.GetComponent<UILabel>().text;
	}
}
