// Stand-in for the Unity engine: only what the game's scripts call, so that they build and run on
// .NET. Nothing is drawn and no physics runs; Frames.Run is the host's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// A destroyed object compares equal to null and tests false, as in Unity.
		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull (a) ? IsNull (b) : (object)a == b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull (o); }

		/// <summary>
		/// Unity destroys at the end of the current frame and calls OnDisable and OnDestroy. This
		/// stub marks the object destroyed at once and calls neither, so code later in the same
		/// frame already sees it as null.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (!o)
				return;
			if (o is Component component)
			{
				component.gameObject.components.Remove (component);
				o.destroyed = true;
				return;
			}
			GameObject go = (GameObject)o;
			go.transform.parent?.children.Remove (go.transform);
			go.Kill ();
		}

		// Copies the object, its children and its components' public fields; references into the
		// copied hierarchy point into the copy.
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject copy = Copy (source, map);
			copy.name = source.name + "(Clone)";

			foreach (KeyValuePair<Object, Object> pair in map.Where (p => p.Key is Component))
			{
				if (pair.Key is Behaviour behaviour)
					((Behaviour)pair.Value).isEnabled = behaviour.isEnabled;
				// Only public instance fields are copied here, while Unity's copy also takes
				// private fields marked SerializeField.
				foreach (FieldInfo field in pair.Key.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance))
				{
					object value = field.GetValue (pair.Key);
					if (value is Object[] array)
					{
						array = (Object[])array.Clone ();
						for (int i = 0; i < array.Length; i++)
							if ((object)array[i] != null && map.ContainsKey (array[i]))
								array[i] = map[array[i]];
						value = array;
					}
					else if (value is Object o && map.ContainsKey (o))
						value = map[o];
					field.SetValue (pair.Value, value);
				}
			}

			// The copy is kept out of the scene until its fields are set, then wakes as a whole.
			copy.isPrefab = false;
			copy.SyncTree ();
			return (T)(original is GameObject ? copy : map[original]);
		}

		static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject (source.name) { tag = source.tag, isPrefab = true };
			copy.activeSelf = source.activeSelf;
			map[source] = copy;
			foreach (Component component in source.components)
				map[component] = component.GetType () == typeof(Transform) ? copy.transform : copy.Attach ((Component)Activator.CreateInstance (component.GetType ()));
			foreach (Transform child in source.transform)
			{
				GameObject childCopy = Copy (child.gameObject, map);
				childCopy.isPrefab = false;
				childCopy.transform.SetParent (copy.transform);
			}
			return copy;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectsOfType<T> ().FirstOrDefault ();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return GameObject.all.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ()).ToArray ();
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();

		public string tag = "Untagged";
		// Marks an object that stands for a prefab asset: it and its children are not in the scene.
		public bool isPrefab;

		public Transform transform { get; private set; }
		public bool activeSelf { get; internal set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			all.Add (this);
			Attach (new Transform ());
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && !isPrefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			SyncTree ();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = (T)Attach (new T ());
			(component as Behaviour)?.Sync ();
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T> ().FirstOrDefault (); }

		public Component GetComponent(Type type) { return components.FirstOrDefault (type.IsInstanceOfType); }

		/// <summary>
		/// A message that no script handles is ignored here, whereas Unity's SendMessage by default
		/// logs an error when no receiver is found.
		/// </summary>
		public void SendMessage(string method, object value)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToList ())
				behaviour.Call (method, value);
		}

		internal Component Attach(Component component)
		{
			component.gameObject = this;
			if (component is Transform newTransform)
			{
				components.Remove (transform);
				transform = newTransform;
			}
			components.Add (component);

			// Unity's serializer leaves public strings and arrays empty, never null.
			foreach (FieldInfo field in component.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance))
			{
				if (field.GetValue (component) != null)
					continue;
				if (field.FieldType == typeof(string))
					field.SetValue (component, "");
				else if (field.FieldType.IsArray)
					field.SetValue (component, Array.CreateInstance (field.FieldType.GetElementType (), 0));
			}
			return component;
		}

		internal void SyncTree()
		{
			foreach (Behaviour behaviour in components.OfType<Behaviour> ().ToList ())
				behaviour.Sync ();
			foreach (Transform child in transform.children.ToList ())
				child.gameObject.SyncTree ();
		}

		internal void Kill()
		{
			destroyed = true;
			all.Remove (this);
			components.ForEach (c => c.destroyed = true);
			transform.children.ForEach (t => t.gameObject.Kill ());
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T> (); }

		public bool CompareTag(string tag) { return gameObject.tag == tag; }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true, awake, running, started;

		public bool enabled { get { return isEnabled; } set { isEnabled = value; Sync (); } }

		// Awake once the object is first active; OnEnable or OnDisable when it starts or stops running.
		internal void Sync()
		{
			bool active = !destroyed && gameObject.activeInHierarchy;
			if (active && !awake)
			{
				awake = true;
				Call ("Awake");
			}
			bool run = active && isEnabled;
			if (run != running)
			{
				running = run;
				Call (run ? "OnEnable" : "OnDisable");
			}
		}

		internal bool Ready { get { return running && started && !destroyed; } }

		// Calls the method, private ones of base classes too, when the script has it.
		internal void Call(string method, params object[] args)
		{
			for (Type type = GetType (); type != null; type = type.BaseType)
			{
				MethodInfo info = type.GetMethod (method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (info != null)
				{
					info.Invoke (this, args);
					return;
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string method, float time) { Frames.invokes.Add ((this, method, Time.time + time)); }

		public void CancelInvoke(string method) { Frames.invokes.RemoveAll (i => i.target == this && i.method == method); }

		public static void print(object message) { Console.WriteLine (message); }
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 forward = new Vector3 (0, 0, 1);

		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Transform parent { get { return parentTransform; } set { SetParent (value); } }
		public int childCount { get { return children.Count; } }

		public Vector3 position
		{
			// The world position is the parent's position plus the local one; unlike Unity, the
			// parent's rotation and scale are not applied.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform GetChild(int index) { return children[index]; }

		public IEnumerator GetEnumerator() { return children.GetEnumerator (); }

		// The world position stays, as with Unity's default.
		public void SetParent(Transform newParent)
		{
			Vector3 world = position;
			parentTransform?.children.Remove (this);
			parentTransform = newParent;
			newParent?.children.Add (this);
			position = world;
			gameObject.SyncTree ();
		}

		/// <summary>
		/// Only the stored forward vector changes; Unity's LookAt sets the rotation, from which
		/// forward follows.
		/// </summary>
		public void LookAt(Transform target) { forward = (target.position - position).normalized; }
	}

	public class RectTransform : Transform
	{
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public float magnitude { get { return MathF.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { return magnitude > 0 ? this * (1 / magnitude) : this; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistance)
		{
			Vector3 way = target - current;
			return way.magnitude <= maxDistance ? target : current + way.normalized * maxDistance;
		}

		/// <summary>
		/// Components print at full float precision; Unity's Vector3 rounds them to a fixed number
		/// of decimals.
		/// </summary>
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return Object.FindObjectsOfType<Camera> ().FirstOrDefault (c => c.enabled && c.CompareTag ("MainCamera")); }
		}
	}

	public class AudioSource : Behaviour
	{
		// Sound is a device here: the clip's name is printed.
		public void PlayOneShot(AudioClip clip) { Console.WriteLine ("Sound: " + clip.name); }
	}

	public static class Time
	{
		public static float time;
		/// <summary>
		/// Fixed here, where Unity measures each frame; at 1/32, Frames.Run(3) runs 3 / (1/32) = 96
		/// frames.
		/// </summary>
		public static float deltaTime = 1f / 32;
	}

	public static class Resources
	{
		internal static SortedDictionary<string, GameObject> prefabs = new SortedDictionary<string, GameObject> (StringComparer.Ordinal);

		// The host's part, as the editor's Resources folders would be.
		public static void Register(string path, GameObject prefab) { prefabs[path] = prefab; }

		public static Object Load(string path, Type type)
		{
			GameObject prefab;
			return prefabs.TryGetValue (path, out prefab) ? prefab.GetComponent (type) : null;
		}

		public static Object[] LoadAll(string path, Type type) { return prefabs.Where (p => p.Key.StartsWith (path + "/")).Select (p => p.Value.GetComponent (type)).Where (c => (object)c != null).ToArray (); }
	}

	/// <summary>
	/// Kept in memory and written by Save to a file in the working folder, which the next start reads.
	/// </summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> values = File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('\t')).ToDictionary (p => p[0], p => p[1]) : new Dictionary<string, string> ();

		public static string GetString(string key)
		{
			string value;
			return values.TryGetValue (key, out value) ? value : "";
		}

		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key) { int value; return int.TryParse (GetString (key), out value) ? value : 0; }
		public static void SetInt(string key, int value) { values[key] = value.ToString (); }
		public static bool HasKey(string key) { return values.ContainsKey (key); }
		public static void DeleteAll() { values.Clear (); }

		/// <summary>
		/// Prefs reach the file only through this call; Unity also writes them when the application
		/// quits.
		/// </summary>
		public static void Save() { File.WriteAllLines (file, values.Select (v => v.Key + "\t" + v.Value)); }
	}

	/// <summary>
	/// The host's loop, the stand-in's own: frames of Time.deltaTime with Start, Update, LateUpdate
	/// and the due Invoke calls.
	/// </summary>
	public static class Frames
	{
		internal static List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)> ();

		public static void Run(float seconds)
		{
			for (int frame = 0; frame < seconds / Time.deltaTime; frame++)
			{
				Time.time += Time.deltaTime;
				Behaviour[] scene = Object.FindObjectsOfType<Behaviour> ();
				foreach (Behaviour behaviour in scene.Where (b => b.running && !b.started && !b.destroyed))
				{
					behaviour.started = true;
					behaviour.Call ("Start");
				}
				foreach (Behaviour behaviour in scene.Where (b => b.Ready))
					behaviour.Call ("Update");
				foreach (Behaviour behaviour in scene.Where (b => b.Ready))
					behaviour.Call ("LateUpdate");
				foreach (var call in invokes.Where (i => i.time <= Time.time).ToList ())
				{
					invokes.Remove (call);
					if (call.target)
						call.target.Call (call.method);
				}
			}
		}

		// Empties the scene, the registered prefabs and the pending calls: the host starts anew.
		public static void Clear()
		{
			GameObject.all.ToList ().ForEach (Object.Destroy);
			Resources.prefabs.Clear ();
			invokes.Clear ();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}

	public class InputField : MonoBehaviour
	{
		public string text;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	// Scenes are not written: loading one makes it the active scene's name and prints it.
	public static class SceneManager
	{
		static Scene active;

		public static Scene GetActiveScene() { return active; }

		/// <summary>
		/// Unity loads the scene later and, in single mode, destroys the current scene's objects.
		/// This stub renames the active scene at once and keeps every object.
		/// </summary>
		public static void LoadScene(string name)
		{
			active.name = name;
			Console.WriteLine ("Scene loaded: " + name);
		}
	}
}
