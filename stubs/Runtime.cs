// Stand-in for the rest of the Unity engine that the game's scripts call: Time, Screen,
// Application, SystemInfo, Input, PlayerPrefs, Resources, Debug, GUI, and the plain components
// (Renderer, Light, TextMesh, GUITexture, Animation, Camera, AudioSource). Nothing is rendered or
// played: GUI calls and played sounds are recorded for the host to print.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {

	public enum RuntimePlatform { WindowsEditor, LinuxPlayer, Android }

	public enum SystemLanguage { Chinese, Dutch, English }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight }

	public static class Time {
		public static float time { get; internal set; }
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float smoothDeltaTime { get { return deltaTime; } }

		/// <summary>
		/// Every frame takes a fixed timeScale/60 seconds, whatever the real time. Unity measures
		/// the time that actually passed.
		/// </summary>
		internal static void Advance() {
			deltaTime = timeScale / 60f;
			time += deltaTime;
		}
	}

	public static class Screen {
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;
		public static int sleepTimeout;
		public static Resolution[] resolutions {
			get { return new[] { new Resolution { width = 1280, height = 720 }, new Resolution { width = 1920, height = 1080 } }; }
		}
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }

		public static void SetResolution(int w, int h, bool fullscreen) {
			width = w;
			height = h;
		}
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static int loadedLevel { get; internal set; }
		public static int targetFrameRate;

		/// <summary>The game is made for the OUYA, an Android console.</summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		/// <summary>From the machine's locale, LANG.</summary>
		public static SystemLanguage systemLanguage {
			get {
				// Read from the LANG variable, while Unity asks the operating system. Any language
				// other than Dutch or Chinese gives English.
				string lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
				if (lang.StartsWith("nl")) return SystemLanguage.Dutch;
				if (lang.StartsWith("zh")) return SystemLanguage.Chinese;
				return SystemLanguage.English;
			}
		}

		/// <summary>Acts at the end of the frame; an unknown name is an error and changes nothing.</summary>
		public static void LoadLevel(string name) {
			// Unity logs an error for a scene that is not in the build. Here such a name is
			// dropped with no message.
			if (Engine.SceneIndex(name) >= 0)
				Engine.pendingLoad = name;
		}
	}

	public static class SystemInfo {
		public static string deviceModel { get { return "OUYA Console"; } }
	}

	/// <summary>What the host holds this frame; a button is down on the first frame it is held.</summary>
	public static class Input {
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> held = new HashSet<string>();
		static readonly HashSet<string> before = new HashSet<string>();

		public static void Hold(IDictionary<string, float> axisValues, IEnumerable<string> buttons) {
			axes.Clear();
			held.Clear();
			before.Clear();
			if (axisValues != null)
				foreach (var a in axisValues)
					axes[a.Key] = a.Value;
			if (buttons != null)
				held.UnionWith(buttons);
		}

		internal static void EndFrame() {
			before.Clear();
			before.UnionWith(held);
		}

		/// <summary>
		/// An unknown axis or button gives 0 or false here. Unity throws for a name that is not set
		/// up in its Input Manager.
		/// </summary>
		public static float GetAxisRaw(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
		public static bool GetButton(string name) { return held.Contains(name); }
		public static bool GetButtonDown(string name) { return held.Contains(name) && !before.Contains(name); }
	}

	/// <summary>In memory; the host may load and save them to a file between runs.</summary>
	public static class PlayerPrefs {
		/// <summary>
		/// Values reach disk only when the host calls SaveTo. Unity saves PlayerPrefs on its own
		/// when the application quits.
		/// </summary>
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0f; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }

		public static void LoadFrom(string path) {
			values.Clear();
			if (!File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path)) {
				string[] p = line.Split('\t');
				if (p.Length != 3)
					continue;
				if (p[1] == "int")
					values[p[0]] = int.Parse(p[2], CultureInfo.InvariantCulture);
				else
					values[p[0]] = float.Parse(p[2], CultureInfo.InvariantCulture);
			}
		}

		public static void SaveTo(string path) {
			List<string> lines = new List<string>();
			foreach (var v in values)
				lines.Add(v.Key + "\t" + (v.Value is int ? "int" : "float") + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture));
			File.WriteAllLines(path, lines);
		}
	}

	public static class Resources {
		/// <summary>The image under Resources/ beside the program; null when there is none.</summary>
		public static Object Load(string path, Type systemTypeInstance) {
			// The requested type is ignored: any PNG found gives a Texture2D sized from the file's
			// header. Unity loads an asset of the asked type from a Resources folder.
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			if (!File.Exists(file))
				return null;
			byte[] head = new byte[24];
			using (FileStream s = File.OpenRead(file))
				s.ReadExactly(head, 0, 24);
			int w = (head[16] << 24) | (head[17] << 16) | (head[18] << 8) | head[19];
			int h = (head[20] << 24) | (head[21] << 16) | (head[22] << 8) | head[23];
			return new Texture2D(w, h) { name = path };
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public class Texture : Object {
		public int width;
		public int height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}

		public static Texture2D whiteTexture { get; } = new Texture2D(4, 4) { name = "white" };
	}

	public class Font : Object { }

	public class Material : Object {
		public Color color = Color.white;

		public Material() { name = "Default-Material"; }

		public Material(Material source) {
			name = source.name;
			color = source.color;
		}

		public void SetColor(string propertyName, Color value) {
			if (propertyName == "_Color")
				color = value;
		}
	}

	[Serializable]
	public class GUIStyleState {
		public Color textColor = Color.white;
	}

	[Serializable]
	public class GUIStyle {
		public TextAnchor alignment;
		public int fontSize;
		public Font font;
		public GUIStyleState normal = new GUIStyleState();

		public GUIStyle() { }

		public GUIStyle(GUIStyle other) {
			alignment = other.alignment;
			fontSize = other.fontSize;
			font = other.font;
			normal = new GUIStyleState { textColor = other.normal.textColor };
		}
	}

	/// <summary>One thing drawn by OnGUI in the last frame.</summary>
	public class GUIRecord {
		public Rect rect;
		public string content;
		public Color color;

		public override string ToString() { return rect + " " + content + " " + color; }

		/// <summary>How an image is shown in the record: its name in brackets.</summary>
		public static string Image(Texture image) { return "[" + (image == null ? "none" : image.name) + "]"; }
	}

	public static class GUI {
		public static int depth;
		public static Color color = Color.white;
		public static readonly List<GUIRecord> drawn = new List<GUIRecord>();

		public static void Box(Rect position, string text, GUIStyle style) {
			drawn.Add(new GUIRecord { rect = position, content = "\"" + text + "\"", color = style.normal.textColor });
		}

		public static void Box(Rect position, Texture image, GUIStyle style) {
			drawn.Add(new GUIRecord { rect = position, content = GUIRecord.Image(image), color = style.normal.textColor });
		}

		public static void DrawTexture(Rect position, Texture image) {
			drawn.Add(new GUIRecord { rect = position, content = GUIRecord.Image(image), color = color });
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Light : Behaviour { }

	public class TextMesh : Component {
		public string text = string.Empty;
	}

	public class GUITexture : Behaviour {
		public Texture texture;
	}

	public class Camera : Behaviour {
		/// <summary>The first camera tagged "MainCamera".</summary>
		public static Camera main {
			get {
				foreach (GameObject go in Engine.Objects())
					if (go.tag == "MainCamera" && go.GetComponent<Camera>() != null)
						return go.GetComponent<Camera>();
				return null;
			}
		}
	}

	public class AnimationState {
		public float speed = 1f;
	}

	/// <summary>Remembers the clip that plays; nothing is animated.</summary>
	public class Animation : Behaviour {
		public string playing = string.Empty;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string clip] {
			get {
				if (!states.TryGetValue(clip, out AnimationState s))
					states[clip] = s = new AnimationState();
				return s;
			}
		}

		/// <summary>
		/// Always true here. Unity returns false for a clip the component does not have.
		/// </summary>
		public bool Play(string clip) {
			playing = clip;
			return true;
		}

		/// <summary>
		/// Switches at once with no fade. Unity queues the clip behind the one that is playing.
		/// </summary>
		public AnimationState CrossFadeQueued(string clip, float fadeLength) {
			playing = clip;
			return this[clip];
		}

		public bool IsPlaying(string clip) { return playing == clip; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		/// <summary>The names of the clips played since the host last cleared it.</summary>
		public static readonly List<string> played = new List<string>();

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) {
			if (clip != null)
				played.Add(clip.name);
		}
	}
}
