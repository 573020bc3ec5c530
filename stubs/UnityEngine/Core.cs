// A plain stand-in for Unity's engine, not Unity: objects, components and the frame loop that
// calls the scripts' Start and Update as Unity does. Only what src/ calls and the host needs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public static void Destroy (Object obj) {
			Engine.Destroyed.Add (obj);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
		public Component GetComponent (Type type) => gameObject.GetComponent (type);
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		// Set just before Start runs; null until then.
		internal Action update;

		internal Action Method (string name) {
			var method = GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			return method == null ? null : (Action)Delegate.CreateDelegate (typeof(Action), this, method);
		}
	}

	public class GameObject : Object {
		public string name;
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		internal readonly List<Component> components = new List<Component> ();

		// Like Unity's, a new object belongs to the scene being loaded.
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.Objects.Add (this);
		}

		public GameObject gameObject => this;

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component => (T)GetComponent (typeof(T));
		public Component GetComponent (Type type) => components.FirstOrDefault (type.IsInstanceOfType);
	}

	// Keeps its place relative to its parent; assigning parent keeps the local values.
	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value;
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			localRotation = localRotation * Quaternion.Euler (xAngle, yAngle, zAngle);
		}

		public bool IsChildOf (Transform other) {
			for (var t = this; t != null; t = t.parent)
				if (t == other)
					return true;
			return false;
		}
	}

	// Unity's own player loop: the host builds the scenes and calls Frame.
	public static class Engine {
		public static readonly List<GameObject> Objects = new List<GameObject> ();
		// What happened since the host last looked: a sound played (the AudioSource), a clip played
		// (the Animation and the clip's name), a scene loaded (null and its name).
		public static readonly List<(Component source, string what)> Happened = new List<(Component, string)> ();
		public static string[] BuildOrder = new string[0];
		public static Action<string> BuildScene;
		public static string Scene { get; private set; }
		internal static readonly List<Object> Destroyed = new List<Object> ();
		internal static string LevelToLoad;

		public static void Start (string scene) {
			Time.time = 0;
			Happened.Clear ();
			Input.Clear ();
			Load (scene);
		}

		static void Load (string scene) {
			Objects.Clear ();
			Destroyed.Clear ();
			LevelToLoad = null;
			Scene = scene;
			Happened.Add ((null, scene));
			BuildScene (scene);
		}

		public static void Frame (float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			// Objects activated during this frame begin with the next one.
			var live = Objects.Where (o => o.activeSelf).ToList ();
			foreach (var script in Scripts (live).Where (s => s.update == null)) {
				script.update = script.Method ("Update") ?? (() => { });
				script.Method ("Start")?.Invoke ();
			}
			foreach (var script in Scripts (live))
				script.update?.Invoke ();
			foreach (var animation in live.Where (o => o.activeSelf).Select (o => o.GetComponent<Animation> ()).Where (a => a != null))
				animation.Advance (deltaTime);
			Input.Clear ();
			foreach (var gone in Destroyed.OfType<GameObject> ().ToList ())
				Objects.RemoveAll (o => o.transform.IsChildOf (gone.transform));
			Destroyed.Clear ();
			if (LevelToLoad != null)
				Load (LevelToLoad);
		}

		// Read lazily, so a script whose object was hidden earlier in the frame is passed over.
		static IEnumerable<MonoBehaviour> Scripts (List<GameObject> live) =>
			live.SelectMany (o => o.components.OfType<MonoBehaviour> ().Where (_ => o.activeSelf));
	}
}
