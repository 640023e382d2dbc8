using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the example's host as a new run of the program would: the game's
/// static state back to its first values, no saved progress, the given scene loaded.
/// </summary>
static class Play {
	static readonly Dictionary<FieldInfo, object> initial = new Dictionary<FieldInfo, object>();

	static Play() {
		foreach (Type t in typeof(PlayerManager).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly)
					initial[f] = Copy(f.GetValue(null));
	}

	static object Copy(object value) {
		if (value is IList list) {
			IList copy = (IList)Activator.CreateInstance(value.GetType());
			foreach (object item in list)
				copy.Add(item);
			return copy;
		}
		return value;
	}

	/// <summary>The game's statics as a new run of the program finds them.</summary>
	public static void Fresh(string lang = "en_US.UTF-8") {
		foreach (var f in initial)
			f.Key.SetValue(null, Copy(f.Value));
		Environment.SetEnvironmentVariable("LANG", lang);
	}

	public static void Start(string scene, string lang = "en_US.UTF-8") {
		Fresh(lang);
		PlayerPrefs.DeleteAll();
		Host.Start(scene);
	}

	public static string Run(string command) { return Host.Run(command); }

	public static Vector3 Player() { return PlayerManager.createdPlayers[0].transform.position; }

	public static GameObject Find(string name) { return Engine.Find(name); }

	/// <summary>Leaves a play scene for another the way the game does, through PlayerManager.Fade.</summary>
	public static string Go(string scene) {
		PlayerManager.instance.StartCoroutine(PlayerManager.Fade(scene));
		Run("121");
		return Run("2");
	}

	public static void Put(float x, float y) { PlayerManager.createdPlayers[0].transform.position = new Vector3(x, y, 0f); }
}
