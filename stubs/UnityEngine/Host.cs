// Stand-in for the Unity engine's player loop, not Unity's code. The public members are the host's
// controls, not Unity's API: run frames, hold keys, set touches and reachability, pause the app,
// register the scenes and quit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Each frame runs one fixed step too.</summary>
		public const float frameTime = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static string sceneToLoad, activeScene;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Func<bool>> updaters = new List<Func<bool>>();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		static int suspend;

		/// <summary>LoadScene(name) builds the scene again with this; Awake runs once it is built.</summary>
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		public static void Hold(KeyCode key) { Input.keys.Add(key); }
		public static void Release(KeyCode key) { Input.keys.Remove(key); }
		public static void SetTouches(params Touch[] touches) { Input.touches = touches; }
		public static void SetReachability(NetworkReachability reachability) { Application.internetReachability = reachability; }

		/// <summary>The app goes to the background (true) or comes back (false).</summary>
		public static void PauseApplication(bool paused)
		{
			foreach (var b in LiveBehaviours())
				Send(b, "OnApplicationPause", paused);
		}

		/// <summary>The components of that type on active objects.</summary>
		public static T[] ActiveComponents<T>()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / frameTime); n > 0; --n)
				Frame();
		}

		/// <summary>Start, FixedUpdate, triggers, Update, timers and tweens, then Destroy and LoadScene.</summary>
		public static void Frame()
		{
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			var live = LiveBehaviours();
			foreach (var b in live.Where(b => !b.started && Alive(b)))
			{
				b.started = true;
				Send(b, "Start");
			}
			if (Time.timeScale > 0)
			{
				foreach (var b in live.Where(Alive))
					Send(b, "FixedUpdate");
				Physics.Step();
			}
			foreach (var b in live.Where(Alive))
				Send(b, "Update");
			foreach (var step in updaters.ToList())
				if (!step())
					updaters.Remove(step);
			Flush();
			if (sceneToLoad != null)
				Load();
		}

		/// <summary>Ends the app run: every object is destroyed, time and input start over.</summary>
		public static void Quit()
		{
			foreach (var o in objects.Where(o => o.transform.parent == null).ToList())
				Kill(o);
			doomed.Clear();
			updaters.Clear();
			sceneToLoad = null;
			Time.time = 0;
			Time.timeScale = 1;
			Input.keys.Clear();
			Input.touches = new Touch[0];
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}

		static void Load()
		{
			foreach (var o in objects.Where(o => o.transform.parent == null && !o.keep).ToList())
				Kill(o);
			activeScene = sceneToLoad;
			sceneToLoad = null;
			int first = objects.Count;
			suspend++;
			scenes[activeScene]();
			suspend--;
			foreach (var o in objects.Skip(first).Where(o => o.transform.parent == null && o.activeSelf).ToList())
				SetLive(o, true);
			Flush();
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		static bool Alive(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		/// <summary>Runs step each frame until it answers false or its owner is destroyed.</summary>
		internal static void EachFrame(Object owner, Func<bool> step)
		{
			updaters.Add(() => owner != null && step());
		}

		internal static void After(float seconds, Object owner, Action action)
		{
			float due = Time.time + seconds;
			EachFrame(owner, () =>
			{
				if (Time.time < due - 0.0001f)
					return true;
				action();
				return false;
			});
		}

		static void Flush()
		{
			while (doomed.Count > 0)
			{
				var o = doomed[0];
				doomed.RemoveAt(0);
				Kill(o);
			}
		}

		static void Kill(GameObject go)
		{
			if (go.destroyed)
				return;
			bool live = go.activeInHierarchy;
			foreach (var b in go.components.OfType<Behaviour>().Where(b => b.awake).ToList())
			{
				if (live && b.enabled)
					Send(b, "OnDisable");
				Send(b, "OnDestroy");
			}
			foreach (var child in go.transform.children.ToList())
				Kill(child.gameObject);
			foreach (var c in go.components)
				c.destroyed = true;
			go.destroyed = true;
			objects.Remove(go);
			go.transform.SetParent(null, false);
		}

		/// <summary>Awake the first time the object is active, then OnEnable when enabled.</summary>
		internal static void Wake(Component c)
		{
			var b = c as Behaviour;
			if (b == null || suspend > 0)
				return;
			if (!b.awake)
			{
				b.awake = true;
				Send(b, "Awake");
			}
			if (b.enabled)
				Send(b, "OnEnable");
		}

		internal static void SetLive(GameObject go, bool live)
		{
			if (suspend > 0)
				return;
			foreach (var c in go.components.ToList())
			{
				var b = c as Behaviour;
				if (live)
					Wake(c);
				else if (b != null && b.awake && b.enabled)
					Send(b, "OnDisable");
			}
			foreach (var child in go.transform.children.ToList())
				if (child.gameObject.activeSelf)
					SetLive(child.gameObject, live);
		}

		/// <summary>Calls a script's method by name, private ones too, with the value when it takes one.</summary>
		internal static void Send(Component c, string message, object value = null)
		{
			if (!(c is MonoBehaviour))
				return;
			var key = Tuple.Create(c.GetType(), message);
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (var t = c.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
				methods[key] = method;
			}
			if (method == null)
				return;
			try
			{
				method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		/// <summary>Copies names, tags, layers, active flags, transforms and each component's public
		/// fields; references into the original hierarchy point at the clone.</summary>
		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			suspend++;
			var copy = Copy(original, null, map);
			foreach (var pair in map.Where(p => p.Key is Component))
			{
				var behaviour = pair.Key as Behaviour;
				if (behaviour != null)
					((Behaviour)pair.Value).enabled = behaviour.enabled;
				foreach (var field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => !f.IsInitOnly))
					field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
			}
			copy.name = original.name + "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			suspend--;
			if (copy.activeSelf)
				SetLive(copy, true);
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(original.name, original.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			copy.tag = original.tag;
			copy.layer = original.layer;
			copy.activeSelf = original.activeSelf;
			copy.transform.SetParent(parent, false);
			map[original] = copy;
			foreach (var c in original.components)
				map[c] = c is Transform ? copy.transform : copy.AddComponent(c.GetType());
			foreach (var child in original.transform.children)
				Copy(child.gameObject, copy.transform, map);
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object mapped;
			if (value is Object && map.TryGetValue((Object)value, out mapped))
				return mapped;
			var array = value as Array;
			if (array == null || !typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
				return value;
			array = (Array)array.Clone();
			for (int i = 0; i < array.Length; ++i)
				array.SetValue(Remap(array.GetValue(i), map), i);
			return array;
		}
	}
}
