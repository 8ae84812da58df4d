// Stand-in for the Unity engine (UnityEngine): not Unity, only the members the game's scripts call, keeping Unity's
// rules for them. Engine does the engine's part for the host (the example and the tests): it holds the scene, runs
// frames and says how the device's user answers a sign-in dialog.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		/// <summary>A component of that type on an active object, or null.</summary>
		public static Object FindObjectOfType(Type type)
		{
			return Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; } = true;

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(required.type) == null) AddComponent(required.type);
			}
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (activeSelf && component is Behaviour behaviour) behaviour.Activate();
			return component;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		/// <summary>Activating wakes the object's scripts and enables the enabled ones; deactivating disables them.</summary>
		public void SetActive(bool value)
		{
			if (value == activeSelf) return;
			activeSelf = value;
			foreach (Behaviour behaviour in components.OfType<Behaviour>().ToList())
			{
				if (value) behaviour.Activate();
				else if (behaviour.enabled) behaviour.Send("OnDisable");
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		private readonly List<Transform> children = new List<Transform>();
		private Transform parent;

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform parent)
		{
			if (this.parent != null) this.parent.children.Remove(this);
			this.parent = parent;
			if (parent != null) parent.children.Add(this);
		}
	}

	/// <summary>A script's messages (Awake, OnEnable, OnDisable, Start, Update) are its own methods of those names,
	/// private ones too, called as Unity calls them.</summary>
	public class Behaviour : Component
	{
		private bool isEnabled = true;
		private bool awake;
		internal bool started;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (value == isEnabled) return;
				isEnabled = value;
				if (gameObject.activeSelf) Send(value ? "OnEnable" : "OnDisable");
			}
		}

		internal void Activate()
		{
			if (!awake)
			{
				awake = true;
				Send("Awake");
			}
			if (isEnabled) Send("OnEnable");
		}

		internal void Send(string message)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent(Type type)
		{
			this.type = type;
		}
	}

	public class Texture2D : Object
	{
	}

	public class Sprite : Object
	{
		public Texture2D texture;
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get { return 1f / 30; } }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static KeyCode? down;

		public static bool GetKeyDown(KeyCode key)
		{
			return down == key;
		}

		/// <summary>For the host: the key is down for the next frame alone.</summary>
		public static void Press(KeyCode key)
		{
			down = key;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Mathf
	{
		public static float Clamp01(float value) { return Math.Clamp(value, 0f, 1f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>The host sets NotReachable for a device without network.</summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
	}

	/// <summary>How the user answers a sign-in dialog: Wait leaves it open.</summary>
	public enum SignIn { Accept, Cancel, Fail, Wait }

	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		private static List<Action> later = new List<Action>();

		public static SignIn signIn;

		/// <summary>Raised when the scene is cleared, for the stand-ins that keep a device's state.</summary>
		public static event Action Cleared = delegate { };

		/// <summary>The user's answer; without network a sign-in fails whatever they do.</summary>
		internal static SignIn SignInAnswer
		{
			get { return Application.internetReachability == NetworkReachability.NotReachable ? SignIn.Fail : signIn; }
		}

		/// <summary>Runs the action on the next frame, as a device's answers and tweens run.</summary>
		public static void Later(Action action)
		{
			later.Add(action);
		}

		/// <summary>One frame: time advances, what was put off runs, then Start once before a script's first Update,
		/// then Update on every enabled script of an active object.</summary>
		public static void Frame()
		{
			Time.time += Time.deltaTime;
			List<Action> now = later;
			later = new List<Action>();
			now.ForEach(action => action());
			List<Behaviour> scripts = objects.SelectMany(o => o.components).OfType<Behaviour>().ToList();
			foreach (Behaviour script in scripts)
			{
				if (script.started || !Running(script)) continue;
				script.started = true;
				script.Send("Start");
			}
			foreach (Behaviour script in scripts)
			{
				if (Running(script)) script.Send("Update");
			}
			Input.down = null;
		}

		private static bool Running(Behaviour script)
		{
			return script.enabled && script.gameObject.activeSelf;
		}

		/// <summary>A new empty scene on a device online, at time 0.</summary>
		public static void Clear()
		{
			objects.Clear();
			later.Clear();
			Time.time = 0;
			Input.down = null;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			signIn = SignIn.Accept;
			Cleared();
		}
	}
}
