// Stand-in for the Unity engine's objects and components: Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform. Unity itself cannot run here; this keeps only what the
// game's scripts and the host call, with the engine's rules (destroyed objects compare equal to
// null, Destroy acts at the end of the frame, Instantiate clones with "(Clone)").
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		private string objectName = string.Empty;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public static implicit operator bool(Object o) { return !IsNull(o); }

		static bool IsNull(Object o) { return o is null || o.destroyed; }

		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
				throw new ArgumentException("The Object to instantiate is null.");
			GameObject clone = source.Clone(position, rotation);
			if (original is Component c)
				return clone.components[source.components.IndexOf(c)] as T;
			return clone as T;
		}

		public static void Destroy(Object obj) {
			if (obj is null || obj.destroyed)
				return;
			Engine.pendingDestroy.Add(obj);
		}

		public static void DontDestroyOnLoad(Object obj) {
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null)
				go.keptOnLoad = true;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool keptOnLoad;
		internal bool inScene;
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws when a tag is not defined in
		/// the project.
		/// </summary>
		public string tag = "Untagged";

		/// <summary>A new object is part of the running scene, as in Unity.</summary>
		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene) {
			this.name = name;
			this.inScene = inScene;
			AddComponent<Transform>();
			if (inScene)
				Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }

		public T GetComponent<T>() where T : class {
			foreach (Component c in components)
				if (c is T t && !c.destroyed)
					return t;
			return null;
		}

		/// <summary>Nothing is parented here, so this looks at the object itself.</summary>
		public T GetComponentInChildren<T>() where T : class { return GetComponent<T>(); }

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			Engine.Serialize(c);
			components.Add(c);
			if (inScene)
				Engine.Created(c);
			return c;
		}

		/// <summary>Calls the named method on every behaviour of the object, private ones included.</summary>
		public void BroadcastMessage(string methodName, object value = null) {
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					Engine.Send(c, methodName, value);
		}

		internal GameObject Clone(Vector3 position, Quaternion rotation) {
			GameObject clone = new GameObject(name + "(Clone)", false);
			clone.tag = tag;
			clone.components.Clear();
			foreach (Component c in components) {
				Component copy = (Component)Activator.CreateInstance(c.GetType());
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			for (int i = 0; i < components.Count; i++)
				Engine.CopyFields(components[i], clone.components[i], this, clone);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.inScene = true;
			Engine.objects.Add(clone);
			foreach (Component c in clone.components)
				Engine.Created(c);
			return clone;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		public void BroadcastMessage(string methodName, object value = null) { gameObject.BroadcastMessage(methodName, value); }
	}

	public class Behaviour : Component {
		/// <summary>
		/// Changing enabled here sends no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		/// <summary>Runs the routine to its first yield at once; the frame loop resumes it.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine co = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(co);
			co.Step();
			return co;
		}
	}

	public class Transform : Component {
		private Quaternion rot = Quaternion.identity;
		public Vector3 position;
		public Vector3 localScale = Vector3.one;

		public Quaternion rotation {
			get { return rot; }
			set {
				float m = (float)Math.Sqrt(value.x * value.x + value.y * value.y + value.z * value.z + value.w * value.w);
				rot = m > 1e-6f ? new Quaternion(value.x / m, value.y / m, value.z / m, value.w / m) : Quaternion.identity;
			}
		}

		public Vector3 eulerAngles {
			get { return rot.eulerAngles; }
			set { rot = Quaternion.Euler(value); }
		}

		public Vector3 up { get { return rot * Vector3.up; } }

		/// <summary>Moves in the object's own space, as Unity's default.</summary>
		public void Translate(Vector3 translation) { position += rot * translation; }

		public Vector3 TransformPoint(Vector3 p) { return position + rot * Vector3.Scale(localScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 local = Quaternion.Inverse(rot) * (p - position);
			return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
		}
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeTime;
		internal int steppedFrame = -1;
		internal bool done;

		/// <summary>Runs to the next yield: null waits a frame, WaitForSeconds waits scaled time.</summary>
		internal void Step() {
			steppedFrame = Engine.frameCount;
			if (!routine.MoveNext()) {
				done = true;
				return;
			}
			// Yielding a Coroutine or any other value resumes on the next frame here. Unity waits
			// for a yielded Coroutine to finish.
			if (routine.Current is WaitForSeconds w)
				resumeTime = Time.time + w.seconds;
		}

		internal bool Due() { return Time.time >= resumeTime - 1e-5f; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute {
		/// <summary>
		/// The bounds are dropped here, while Unity's attribute keeps them as min and max fields.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}
}
