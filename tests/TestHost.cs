// Starts the game as the host does, on a first launch, and drives it with the host's commands.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestHost {
	// A first launch: empty save, the game's static state as at start, a fixed random seed; "Ini" loaded.
	public static void Start(int seed = 1) {
		PlayerPrefs.DeleteAll();
		foreach (Type t in typeof(PublicData).Assembly.GetTypes().Where(t => t.Namespace == null && !t.IsGenericTypeDefinition))
			if (t.TypeInitializer != null) t.TypeInitializer.Invoke(null, null);
		UnityEngine.Random.seed = seed;
		Host.Start();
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
