// Stand-in for the Unity engine's objects and frame loop: no rendering, only the members that the
// game's scripts and its start call. The host builds a scene, then runs it with Engine.Frame.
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
		public virtual string name { get; set; }

		/// <summary>Copies a GameObject's name, layer, position and active state; not its components.</summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject;
			GameObject copy = new GameObject(source.name + "(Clone)") { layer = source.layer };
			copy.transform.position = source.transform.position;
			copy.SetActive(source.activeSelf);
			return copy as T;
		}

		public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Component
		{
			return Engine.components.OfType<T>().Where(c => includeInactive || c.gameObject.activeInHierarchy).ToArray();
		}
	}

	public class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			if (component is Transform t)
			{
				components.Remove(transform);
				Engine.components.Remove(transform);
				transform = t;
			}
			components.Add(component);
			Engine.components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public void SendMessage(string methodName)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				behaviour.Send(methodName);
		}

		/// <summary>As the engine does: behaviours that go off get OnDisable and lose their coroutines,
		/// those that come back on get OnEnable; ones never woken wait for the next frame.</summary>
		public void SetActive(bool value)
		{
			if (value == activeSelf)
				return;
			List<MonoBehaviour> behaviours = Engine.Behaviours();
			List<MonoBehaviour> wasActive = behaviours.Where(b => b.gameObject.activeInHierarchy).ToList();
			activeSelf = value;
			foreach (MonoBehaviour b in behaviours)
			{
				bool was = wasActive.Contains(b), now = b.gameObject.activeInHierarchy;
				if (was && !now)
				{
					b.StopAllCoroutines();
					if (b.awoken && b.enabled) b.Send("OnDisable");
				}
				if (!was && now && b.awoken && b.enabled)
					b.Send("OnEnable");
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Calls this script's method of that name, if it has one, as the engine's messages do.</summary>
		internal void Send(string methodName)
		{
			(Type, string) key = (GetType(), methodName);
			if (!methods.TryGetValue(key, out MethodInfo method))
				methods[key] = method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			method?.Invoke(this, null);
		}

		/// <summary>Runs the routine to its first yield at once; the frame loop does the rest.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = this, routine = routine };
			coroutine.Step();
			if (!coroutine.done)
				Engine.coroutines.Add(coroutine);
			return coroutine;
		}

		public void StopCoroutine(Coroutine routine) => routine.done = true;

		public void StopAllCoroutines()
		{
			foreach (Coroutine coroutine in Engine.coroutines.Where(c => c.owner == this))
				coroutine.done = true;
		}

		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 position, localEulerAngles, localScale = Vector3.one;

		/// <summary>Angles add up along the parents; positions are kept as they are set.</summary>
		public Vector3 eulerAngles
		{
			get => parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles;
			set => localEulerAngles = parent == null ? value : value - parent.eulerAngles;
		}
	}

	public class RectTransform : Transform
	{
		public Vector3 anchoredPosition3D;
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float until;

		public WaitForSeconds(float seconds)
		{
			until = Time.time + seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		object waitFor;
		int frame;
		Coroutine waiter;

		/// <summary>Not in the frame it yielded in; then when its time has come or the coroutine it
		/// waits for has ended.</summary>
		internal bool Ready => frame < Engine.frame
			&& (waitFor is WaitForSeconds wait ? Time.time >= wait.until : !(waitFor is Coroutine other) || other.done);

		/// <summary>One that waits for this one goes on as soon as this one ends.</summary>
		internal void Step()
		{
			frame = Engine.frame;
			if (routine.MoveNext())
			{
				waitFor = routine.Current;
				if (waitFor is Coroutine other)
					other.waiter = this;
			}
			else
			{
				done = true;
				if (waiter != null && !waiter.done)
					waiter.Step();
			}
		}
	}

	/// <summary>What the engine does each frame, for the host to call.</summary>
	public static class Engine
	{
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static int frame;

		internal static List<MonoBehaviour> Behaviours() => components.OfType<MonoBehaviour>().ToList();

		/// <summary>Forgets the scene, its coroutines and the time, before a new scene is built.</summary>
		public static void Reset()
		{
			components.Clear();
			coroutines.Clear();
			frame = 0;
		}

		/// <summary>Awake and OnEnable for new active behaviours, Start before their first Update,
		/// Update, then the coroutines; then the frame's input is spent and time moves on.</summary>
		public static void Frame()
		{
			List<MonoBehaviour> behaviours = Behaviours();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.awoken && b.gameObject.activeInHierarchy))
			{
				b.awoken = true;
				b.Send("Awake");
				if (b.enabled) b.Send("OnEnable");
			}
			foreach (MonoBehaviour b in behaviours.Where(b => b.awoken && !b.started && b.enabled && b.gameObject.activeInHierarchy))
			{
				b.started = true;
				b.Send("Start");
			}
			foreach (MonoBehaviour b in behaviours.Where(b => b.started && b.enabled && b.gameObject.activeInHierarchy))
				b.Send("Update");
			foreach (Coroutine coroutine in coroutines.ToList())
				if (!coroutine.done && coroutine.Ready)
					coroutine.Step();
			coroutines.RemoveAll(c => c.done);
			Input.Clear();
			frame++;
		}
	}

	public static class Time
	{
		public static float deltaTime => 1 / 60f;
		public static float time => Engine.frame * deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine(message);
	}

	public enum RuntimePlatform
	{
		OSXEditor,
		WindowsEditor,
		LinuxPlayer
	}

	public static class Application
	{
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
	}

	/// <summary>Kept in a file, read and written on each call, so that the next run finds them.</summary>
	public static class PlayerPrefs
	{
		/// <summary>Beside the program unless the host points it elsewhere.</summary>
		public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

		static Dictionary<string, string> Load()
		{
			return File.Exists(path)
				? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
				: new Dictionary<string, string>();
		}

		static void Save(string key, string value)
		{
			Dictionary<string, string> values = Load();
			values[key] = value;
			File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
		}

		public static bool HasKey(string key) => Load().ContainsKey(key);
		public static int GetInt(string key, int defaultValue) => Load().TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;
		public static string GetString(string key) => Load().TryGetValue(key, out string value) ? value : "";
		public static void SetInt(string key, int value) => Save(key, value.ToString());
		public static void SetString(string key, string value) => Save(key, value);
	}
}
