/*
 * Turns each typed command into held pad input for player 1, runs that many engine frames, then
 * returns a text snapshot of the screen. Start must run first: it resets the engine, registers the
 * scenes and records the ad count that Screen compares against. Run parses the command, holds the
 * input, steps Engine.Frame, releases the input and calls Screen. Screen reports boxes, textures,
 * texts, sounds, new ads and players. It then clears the sound list and moves adsPrinted forward,
 * so the next snapshot shows only what happened since this one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Plays the host's part: holds player 1's pad, runs the frames and prints the screen.
/// </summary>
public static class Host {
	/// <summary>
	/// Number of Ads.shown already reported; Screen prints only the difference, e.g. shown 5 with 3
	/// printed gives "ads shown 2".
	/// </summary>
	static int adsPrinted;

	/// <summary>Builds the scenes, marks the console's store ready and loads the first scene.</summary>
	public static void Start(string scene) {
		// Reset comes before Register because Reset also clears the scene list.
		Engine.Reset();
		Scenes.Register();
		OuyaSDK.SetIAPInitComplete(true);
		adsPrinted = Ads.shown;
		Engine.LoadScene(scene);
	}

	/// <summary>Runs one typed command and returns the screen printed after it.</summary>
	public static string Run(string line) {
		// Splits on spaces and tabs and drops empty entries, so a blank line gives no words and an
		// empty screen.
		string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return string.Empty;
		}
		if (words[0] == "look") {
			// Joins the remaining words again, so "look Door Cellar" searches for the name "Door
			// Cellar".
			return Look(words.Length > 1 ? string.Join(" ", words, 1, words.Length - 1) : string.Empty);
		}
		// A frame count of 0 runs no frames but still prints the screen.
		if (!int.TryParse(words[0], out int frames) || frames < 0) {
			return "unknown command: " + line + " (use: N [left right up down rleft rright rup rdown jump run menu], or look NAME)\n";
		}
		// Keyed by axis number, so a later word wins on the same axis: "left right" leaves axis 0
		// at 1.
		Dictionary<int, float> axes = new Dictionary<int, float>();
		List<int> buttons = new List<int>();
		for (int i = 1; i < words.Length; i++) {
			switch (words[i]) {
			case "left": axes[0] = -1f; break;
			case "right": axes[0] = 1f; break;
			case "up": axes[1] = -1f; break;
			case "down": axes[1] = 1f; break;
			case "rleft": axes[11] = -1f; break;
			case "rright": axes[11] = 1f; break;
			case "rup": axes[14] = -1f; break;
			case "rdown": axes[14] = 1f; break;
			case "jump": buttons.Add(96); break;
			case "run": buttons.Add(99); break;
			case "menu": buttons.Add(100); break;
			// Any unknown word returns before input is held or a frame runs.
			default: return "unknown input: " + words[i] + "\n";
			}
		}
		OuyaSDK.OuyaInput.Hold(0, axes, buttons);
		for (int f = 0; f < frames; f++) {
			Engine.Frame();
		}
		// Releases the pad so the next command starts with nothing held.
		OuyaSDK.OuyaInput.Hold(0, null, null);
		return Screen();
	}

	static string Screen() {
		StringBuilder s = new StringBuilder();
		// Invariant culture keeps the time printed with a period, e.g. "1.50s".
		s.AppendLine(string.Format(CultureInfo.InvariantCulture, "frame {0}  time {1:0.00}s  scene {2}  overlay {3}", Engine.frameCount, Time.time, Application.loadedLevelName, PlayerAnimations.GetScreenOverlayColor()));
		foreach (GUIRecord r in GUI.drawn) {
			s.AppendLine("  box " + r);
		}
		foreach (GameObject go in Engine.Objects()) {
			GUITexture shown = go.GetComponent<GUITexture>();
			if (shown != null && shown.enabled) {
				s.AppendLine("  guitexture " + GUIRecord.Image(shown.texture));
			}
			TextMesh text = go.GetComponent<TextMesh>();
			if (text != null) {
				s.AppendLine("  text " + go.name + ": \"" + text.text + "\"");
			}
		}
		if (AudioSource.played.Count > 0) {
			s.AppendLine("  sounds " + string.Join(", ", AudioSource.played));
			AudioSource.played.Clear();
		}
		if (Ads.shown > adsPrinted) {
			s.AppendLine("  ads shown " + (Ads.shown - adsPrinted));
			adsPrinted = Ads.shown;
		}
		for (int i = 0; i < PlayerManager.createdPlayers.Count; i++) {
			GameObject p = PlayerManager.createdPlayers[i];
			// A player without a health or score entry prints "-", and a destroyed player prints
			// "(dead)".
			string health = i < PlayerManager.playerHealth.Count ? PlayerManager.playerHealth[i].ToString() : "-";
			string score = i < PlayerManager.playerScores.Count ? PlayerManager.playerScores[i].ToString() : "-";
			s.AppendLine("  player " + (i + 1) + " " + (p != null ? p.transform.position.ToString() : "(dead)") + " health " + health + " score " + score);
		}
		return s.ToString();
	}

	static string Look(string name) {
		// Engine.Find gives the first live object whose name matches exactly.
		GameObject go = Engine.Find(name);
		if (go == null) {
			return name + ": none\n";
		}
		StringBuilder s = new StringBuilder(name + ": at " + go.transform.position);
		Renderer r = go.GetComponent<Renderer>();
		if (r != null) {
			s.Append(" renderer " + (r.enabled ? "on" : "off") + " material " + r.material.name + " " + r.material.color);
		}
		TextMesh t = go.GetComponent<TextMesh>();
		if (t != null) {
			s.Append(" text \"" + t.text + "\"");
		}
		return s.AppendLine().ToString();
	}
}
