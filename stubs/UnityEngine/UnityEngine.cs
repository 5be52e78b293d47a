// Stand-in for the Unity engine (namespace UnityEngine), not the engine: only the members that the game's scripts
// and the host call. No renderer, physics or sound; the host (example/) builds the scene, sets input and time, and runs the frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		/// <summary>
		/// Only null counts as false here; Unity also treats a destroyed object as false.
		/// </summary>
		public static implicit operator bool(Object o) { return o != null; }
		/// <summary>
		/// Only removes a component, and at once; a GameObject passed here stays in place, whereas
		/// Unity destroys either kind at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) {
			Component c = obj as Component;
			if(c != null) c.gameObject.components.Remove(c);
		}
		public static T[] FindObjectsOfType<T>() where T : Component {
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component { public bool enabled = true; }
	public class MonoBehaviour : Behaviour {}

	public class GameObject : Object {
		public static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; }
		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			all.Add(this);
		}
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public void SetActive(bool value) { activeSelf = value; }
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() { return GetComponents<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public static GameObject Find(string name) { return all.Find(g => g.name == name && g.activeInHierarchy); }
		public void SendMessage(string methodName) {
			foreach(Component c in components.ToArray()) {
				MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if(m != null) m.Invoke(c, null);
			}
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform parentTransform;
		List<Transform> children = new List<Transform>();
		public Transform parent {
			get { return parentTransform; }
			// Adds this transform to the new parent's children without removing it from the old
			// parent's, and a null parent throws here; Unity reparents and accepts null.
			set { parentTransform = value; value.children.Add(this); }
		}
		public Transform FindChild(string name) { return children.Find(c => c.gameObject.name == name); }
		public Transform GetChild(int index) { return children[index]; }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Ray { public Vector3 origin; }
	public struct RaycastHit { public Collider collider; }
	public class Collider : Component {}

	public class Camera : Behaviour {
		public Ray ScreenPointToRay(Vector3 position) { return new Ray { origin = position }; }
	}

	public static class Physics {
		// A screen point hits the active collider standing at that point.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			// Matches x and y exactly, with no projection or physics, unlike Unity's ray cast.
			hitInfo.collider = Object.FindObjectsOfType<Collider>().FirstOrDefault(c => c.transform.position.x == ray.origin.x && c.transform.position.y == ray.origin.y);
			return hitInfo.collider != null;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static bool mouseButtonUp, mouseButtonDown;
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		/// <summary>
		/// The button argument is ignored.
		/// </summary>
		public static bool GetMouseButtonUp(int button) { return mouseButtonUp; }
		public static bool GetMouseButtonDown(int button) { return mouseButtonDown; }
	}

	public static class Time { public static float deltaTime, time; }

	public static class PlayerPrefs {
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static string GetString(string key) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public static class Resources {
		// A sprite ships as Resources/<path>.png beside the program.
		public static Object Load(string path, Type systemTypeInstance) {
			return File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new Sprite { name = Path.GetFileName(path) } : null;
		}
	}

	public class Sprite : Object {}
	public class SpriteRenderer : Component { public Sprite sprite; }
	public class TextMesh : Component { public string text; }
	public class AudioClip : Object {}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float pitch = 1;
		public List<string> played = new List<string>(); // what it played and stopped, for the host to read
		public void Play() { played.Add(clip.name); }
		public void PlayOneShot(AudioClip oneShot) { played.Add(oneShot.name); }
		public void Stop() { played.Add("stop"); }
	}

	public class Rigidbody : Component { public bool isKinematic; }

	public class Animation : Behaviour {
		public bool isPlaying;
		/// <summary>
		/// The clip name is ignored, and isPlaying stays true until Stop, unlike Unity, where it
		/// ends with the clip.
		/// </summary>
		public void Play(string animation) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class Application {
		public static string loadedLevelName, requestedLevel;
		/// <summary>
		/// Only records the name; Unity loads the level.
		/// </summary>
		public static void LoadLevel(string name) { requestedLevel = name; }
	}
}
