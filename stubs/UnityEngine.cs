// Stand-in for the Unity engine (UnityEngine, UnityEngine.EventSystems, UnityEditor): only the members
// the scripts call, plus the scene list, the messages and the per-frame input that the Unity player
// itself drives (here the example and the tests do).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public static implicit operator bool(Object o) { return (object)o != null; }

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return GameObject.scene.SelectMany(go => go.GetComponents<T>()).ToArray();
		}

		// Calls a method of that name, private ones too, as Unity's messages do
		internal static void Send(object target, string method, object value)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class GameObject : Object
	{
		// The loaded scene: every GameObject made, in order
		public static readonly List<GameObject> scene = new List<GameObject>();
		readonly List<Component> _components = new List<Component>();

		public GameObject() { scene.Add(this); }

		// Like a scene load, this sends no Awake: the caller sets fields, then sends Awake and Start
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			_components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return GetComponents<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return _components.OfType<T>().ToArray(); }

		public void SendMessage(string method, object value = null)
		{
			foreach (Component c in _components.ToArray()) Send(c, method, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour { }

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new()
		{
			T o = new T();
			Send(o, "OnEnable", null);
			return o;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { System.Console.WriteLine(message); }
		public static void LogWarning(object message) { System.Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { System.Console.WriteLine("Error: " + message); }
	}

	public struct Vector3
	{
		public float x, y, z;
	}

	public enum KeyCode { Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow, F2, JoystickButton0, Mouse0 }

	public static class Input
	{
		// Set by the caller each frame, as the keyboard, the mouse and the Input Manager's axes would
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;
		static HashSet<string> _held = new HashSet<string>(), _last = new HashSet<string>();

		// Starts a frame with these keys (KeyCode names, Mouse0 for the mouse button) and named buttons held
		public static void SetFrame(params string[] held)
		{
			_last = _held;
			_held = new HashSet<string>(held);
		}

		public static bool GetKey(KeyCode key) { return GetButton(key.ToString()); }
		public static bool GetKeyDown(KeyCode key) { return GetButtonDown(key.ToString()); }
		public static bool GetKeyUp(KeyCode key) { return GetButtonUp(key.ToString()); }
		public static bool GetButton(string name) { return _held.Contains(name); }
		public static bool GetButtonDown(string name) { return _held.Contains(name) && !_last.Contains(name); }
		public static bool GetButtonUp(string name) { return !_held.Contains(name) && _last.Contains(name); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		public static float GetAxis(string name) { return axes.GetValueOrDefault(name); }
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseInputModule : MonoBehaviour { }
	public class StandaloneInputModule : BaseInputModule { }
	public class TouchInputModule : BaseInputModule { }

	public class EventSystem : MonoBehaviour
	{
		// The modules this system runs, as of its last UpdateModules
		public BaseInputModule[] modules = new BaseInputModule[0];

		public void UpdateModules() { modules = gameObject.GetComponents<BaseInputModule>().Where(m => m.enabled).ToArray(); }
	}
}

namespace UnityEditor
{
	public static class EditorUtility
	{
		// Marks an asset changed so the editor saves it; there is no asset database here
		public static void SetDirty(UnityEngine.Object target) { }
	}
}
