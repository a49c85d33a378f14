// Stand-in for the Unity engine (UnityEngine namespace), which can't be had here: a plain scene of
// game objects and components, run one frame per Engine.Frame call, with only the members that
// src/ and player/ call. Animator and AudioSource print what they would play; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public static bool operator ==(Rect a, Rect b) {
			return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
		}

		public static bool operator !=(Rect a, Rect b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return other is Rect && this == (Rect)other;
		}

		public override int GetHashCode() {
			return (x, y, width, height).GetHashCode();
		}
	}

	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	/// <summary>
	/// The keys handed to Engine.Frame are the keys down in that frame; buttons are the project's
	/// input settings, naming the key of each button.
	/// </summary>
	public static class Input {
		public static Dictionary<string, KeyCode> buttons = new Dictionary<string, KeyCode>();
		internal static KeyCode[] down = new KeyCode[0];

		public static bool anyKeyDown {
			get { return down.Length > 0; }
		}

		public static bool GetKeyDown(KeyCode key) {
			return down.Contains(key);
		}

		public static bool GetButtonDown(string buttonName) {
			return down.Contains(buttons[buttonName]);
		}
	}

	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Screen {
		public static int width = 1000;
		public static int height = 1000;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class GameObject {
		public string name;
		public Transform transform;
		List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public static GameObject Find(string name) {
			return Engine.objects.Find(o => o.name == name);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if(component is MonoBehaviour) {
				Engine.behaviours.Add(component as MonoBehaviour);
			}
			return component;
		}

		public T GetComponent<T>() {
			return GetComponents<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() {
			return components.OfType<T>().ToArray();
		}
	}

	public class Component {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		/// <summary>
		/// This object's components and then its descendants', depth first in child order.
		/// </summary>
		public T[] GetComponentsInChildren<T>() {
			IEnumerable<T> found = gameObject.GetComponents<T>();
			foreach(Transform child in transform) {
				found = found.Concat(child.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}
	}

	public class Transform : Component, IEnumerable {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform mParent;
		List<Transform> children = new List<Transform>();

		public Transform parent {
			get { return mParent; }
			set {
				if(mParent != null) mParent.children.Remove(this);
				mParent = value;
				if(value != null) value.children.Add(this);
			}
		}

		/// <summary>
		/// World position: the local position through each parent's scale and position (no rotation).
		/// </summary>
		public Vector3 position {
			get {
				Vector3 p = localPosition;
				for(Transform t = mParent; t != null; t = t.mParent) {
					p = t.localPosition + new Vector3(p.x * t.localScale.x, p.y * t.localScale.y, p.z * t.localScale.z);
				}
				return p;
			}
		}

		public Transform FindChild(string name) {
			return children.Find(c => c.gameObject.name == name);
		}

		public IEnumerator GetEnumerator() {
			return children.GetEnumerator();
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public static void print(object message) {
			Console.WriteLine(message);
		}

		public void StartCoroutine(IEnumerator routine) {
			Engine.Resume(routine);
		}
	}

	/// <summary>
	/// Orthographic only: orthographicSize is half the view's height in world units, centred on the
	/// camera's position, drawn into rect, a fraction of the screen.
	/// </summary>
	public class Camera : Component {
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5f;

		public static Camera main {
			get { return Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		public Vector3 WorldToScreenPoint(Vector3 world) {
			float pixelWidth = rect.width * Screen.width, pixelHeight = rect.height * Screen.height;
			Vector3 eye = transform.position;
			float x = (world.x - eye.x) / (2 * orthographicSize * pixelWidth / pixelHeight) + 0.5f;
			float y = (world.y - eye.y) / (2 * orthographicSize) + 0.5f;
			return new Vector3(rect.x * Screen.width + x * pixelWidth, rect.y * Screen.height + y * pixelHeight, world.z - eye.z);
		}
	}

	public class Animator : Component {
		public void SetTrigger(string name) {
			Console.WriteLine(gameObject.name + " trigger " + name);
		}
	}

	public class AudioSource : Component {
		public void Play() {
			Console.WriteLine(gameObject.name + " plays");
		}
	}

	/// <summary>
	/// Immediate-mode GUI: a terminal shows none of it.
	/// </summary>
	public static class GUI {
		public static Color contentColor;
	}

	public static class GUILayout {
		public static void Label(string text) {
		}
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {
		}
	}

	public class ExecuteInEditMode : Attribute {
	}

	public class RequireComponent : Attribute {
		public RequireComponent(Type requiredComponent) {
		}
	}

	/// <summary>
	/// Runs the scene: each Frame call is one frame, as the engine's player loop would run it.
	/// </summary>
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<(float at, IEnumerator routine)> waiting = new List<(float, IEnumerator)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>
		/// Empties the scene, so that a new one can be built.
		/// </summary>
		public static void Reset() {
			objects.Clear();
			behaviours.Clear();
			waiting.Clear();
			Time.time = 0;
			Time.timeScale = 1;
		}

		/// <summary>
		/// One frame of realSeconds with keys down: pending Awake then Start, Update, the coroutines
		/// that are due in scaled time, LateUpdate and OnGUI.
		/// </summary>
		public static void Frame(float realSeconds, params KeyCode[] keys) {
			Input.down = keys;
			Time.unscaledDeltaTime = realSeconds;
			Time.deltaTime = realSeconds * Time.timeScale;
			Time.time += Time.deltaTime;

			MonoBehaviour[] scene = behaviours.ToArray();
			foreach(MonoBehaviour b in scene.Where(b => !b.awoken)) {
				b.awoken = true;
				Call(b, "Awake");
			}
			foreach(MonoBehaviour b in scene.Where(b => !b.started)) {
				b.started = true;
				Call(b, "Start");
			}
			foreach(MonoBehaviour b in scene) {
				Call(b, "Update");
			}
			foreach(var w in waiting.ToArray().Where(w => w.at <= Time.time)) {
				waiting.Remove(w);
				Resume(w.routine);
			}
			foreach(MonoBehaviour b in scene) {
				Call(b, "LateUpdate");
			}
			foreach(MonoBehaviour b in scene) {
				Call(b, "OnGUI");
			}
		}

		internal static void Resume(IEnumerator routine) {
			if(routine.MoveNext()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				waiting.Add((Time.time + (wait == null ? 0 : wait.seconds), routine));
			}
		}

		static void Call(MonoBehaviour b, string name) {
			MethodInfo method;
			if(!methods.TryGetValue((b.GetType(), name), out method)) {
				method = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
				methods[(b.GetType(), name)] = method;
			}
			if(method != null) {
				((Action)method.CreateDelegate(typeof(Action), b))();
			}
		}
	}
}
