// Stand-in for the Unity engine's player loop, for the host program: scenes are registered by
// name with a builder, and Frame() runs one frame in Unity's order (Starts due, trigger pass,
// Update, coroutines, OnGUI, pending Destroys, pending LoadLevel). Messages are found by name on
// the class and its base classes, private ones included.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<MonoBehaviour> toAwake = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		static bool building;
		internal static string pendingLoad;

		public static int frameCount { get; private set; }

		/// <summary>Exceptions thrown by the game's messages; Unity logs them and goes on.</summary>
		public static readonly List<Exception> exceptions = new List<Exception>();

		/// <summary>The scenes in build order, so loadedLevel is the index of the name.</summary>
		public static void AddScene(string name, Action build) {
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		/// <summary>The scene's build index; an unknown name is logged as an error and gives -1.</summary>
		internal static int SceneIndex(string name) {
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0)
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			return index;
		}

		/// <summary>A GameObject outside the scene: it never wakes, updates or collides.</summary>
		public static GameObject Prefab(string name) { return new GameObject(name, false); }

		public static List<GameObject> Objects() { return objects.FindAll(o => !o.destroyed); }

		public static GameObject Find(string name) { return Objects().Find(o => o.name == name); }

		/// <summary>Forgets every object, scene and state, as a new start of the player.</summary>
		public static void Reset() {
			foreach (GameObject go in objects)
				go.destroyed = true;
			objects.Clear();
			pendingDestroy.Clear();
			coroutines.Clear();
			toAwake.Clear();
			scenes.Clear();
			exceptions.Clear();
			pendingLoad = null;
			frameCount = 0;
			Time.time = 0f;
			Time.timeScale = 1f;
			Physics.touching.Clear();
			GUI.drawn.Clear();
			AudioSource.played.Clear();
			Input.Hold(null, null);
			OuyaSDK.Reset();
			Screen.SetResolution(1920, 1080, true);
		}

		/// <summary>Destroys every object not kept by DontDestroyOnLoad, builds the scene and wakes it.</summary>
		public static void LoadScene(string name) {
			int index = SceneIndex(name);
			if (index < 0)
				return;
			foreach (GameObject go in objects.ToArray())
				if (!go.keptOnLoad)
					DestroyNow(go);
			Application.loadedLevelName = name;
			Application.loadedLevel = index;
			building = true;
			try {
				scenes[index].Value();
			} finally {
				building = false;
			}
			foreach (MonoBehaviour mb in toAwake.ToArray())
				Wake(mb);
			toAwake.Clear();
		}

		public static void Frame() {
			frameCount++;
			Time.Advance();
			bool starting = true;
			while (starting) {
				starting = false;
				foreach (MonoBehaviour mb in Behaviours())
					if (mb.awoken && !mb.started && mb.enabled && !mb.destroyed) {
						mb.started = true;
						starting = true;
						Send(mb, "Start", null);
					}
			}
			Physics.TriggerPass();
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && mb.enabled && !mb.destroyed)
					Send(mb, "Update", null);
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.owner.destroyed || co.done) {
					coroutines.Remove(co);
					continue;
				}
				if (co.steppedFrame != frameCount && co.Due())
					Run(co.Step);
			}
			GUI.drawn.Clear();
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && mb.enabled && !mb.destroyed)
					Send(mb, "OnGUI", null);
			while (pendingDestroy.Count > 0) {
				Object o = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				DestroyNow(o);
			}
			if (pendingLoad != null) {
				string name = pendingLoad;
				pendingLoad = null;
				LoadScene(name);
			}
			Input.EndFrame();
			OuyaSDK.OuyaInput.EndFrame();
		}

		static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Objects())
				foreach (Component c in go.components)
					if (c is MonoBehaviour mb)
						list.Add(mb);
			return list;
		}

		static void DestroyNow(Object o) {
			if (o.destroyed)
				return;
			if (o is GameObject go) {
				foreach (Component c in go.components.ToArray())
					DestroyNow(c);
				go.destroyed = true;
				objects.Remove(go);
			} else if (o is Component c) {
				if (c is MonoBehaviour mb && mb.awoken)
					Send(mb, "OnDestroy", null);
				c.destroyed = true;
			}
		}

		internal static void Created(Component c) {
			if (c is MonoBehaviour mb) {
				if (building)
					toAwake.Add(mb);
				else
					Wake(mb);
			}
		}

		static void Wake(MonoBehaviour mb) {
			if (mb.destroyed || mb.awoken)
				return;
			mb.awoken = true;
			Send(mb, "Awake", null);
		}

		static void Run(Action action) {
			try {
				action();
			} catch (Exception e) {
				exceptions.Add(e);
				Debug.LogError(e.ToString());
			}
		}

		/// <summary>Calls a method by name, with the value where it takes one; an IEnumerator result runs as a coroutine.</summary>
		internal static void Send(Component target, string name, object value) {
			Type type = target.GetType();
			string key = type.FullName + "." + name;
			if (!methods.TryGetValue(key, out MethodInfo[] found)) {
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1 && !list.Exists(b => b.GetBaseDefinition() == m.GetBaseDefinition()))
							list.Add(m);
				methods[key] = found = list.ToArray();
			}
			if (found.Length == 0)
				return;
			MethodInfo method = Array.Find(found, m => m.GetParameters().Length == (value == null ? 0 : 1)) ?? found[0];
			object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
			Run(() => {
				try {
					object result = method.Invoke(target, args);
					if (result is IEnumerator routine && target is MonoBehaviour mb)
						mb.StartCoroutine(routine);
				} catch (TargetInvocationException e) {
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			});
		}

		/// <summary>Unity never leaves a serialized string or style null.</summary>
		internal static void Serialize(Component c) {
			if (c.GetType().Assembly == typeof(Engine).Assembly)
				return;
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.GetValue(c) == null) {
					if (f.FieldType == typeof(string))
						f.SetValue(c, string.Empty);
					else if (f.FieldType == typeof(GUIStyle))
						f.SetValue(c, new GUIStyle());
				}
		}

		/// <summary>
		/// Copies what Unity serializes: the public fields of a script, the state of an engine
		/// component. References into the original object point at the clone's own parts.
		/// </summary>
		internal static void CopyFields(Component from, Component to, GameObject source, GameObject clone) {
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType) {
				bool engine = t.Assembly == typeof(Engine).Assembly;
				BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly | (engine ? BindingFlags.NonPublic : 0);
				foreach (FieldInfo f in t.GetFields(flags)) {
					object v = f.GetValue(from);
					if (v is GameObject g && ReferenceEquals(g, source))
						v = clone;
					else if (v is Component c && ReferenceEquals(c.gameObject, source))
						v = clone.components[source.components.IndexOf(c)];
					else if (v is GUIStyle style)
						v = new GUIStyle(style);
					else if (v is Material m && engine)
						v = new Material(m);
					f.SetValue(to, v);
				}
			}
		}
	}
}
