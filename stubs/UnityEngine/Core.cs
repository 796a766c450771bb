// Stand-in for the Unity engine, not Unity's code: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with the parts of Unity's behaviour that the game's scripts rely on.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
		internal bool destroyed;

		static bool Gone(Object o) { return (object)o == null || o.destroyed; }

		/// <summary>A destroyed object compares equal to null, as in Unity.</summary>
		public static bool operator ==(Object a, Object b) { return Gone(a) || Gone(b) ? Gone(a) && Gone(b) : (object)a == b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>Clones the hierarchy; the clone wakes at once when it is active.</summary>
		public static GameObject Instantiate(GameObject original)
		{
			return Host.Clone(original, original.transform.position, original.transform.rotation);
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			return Host.Clone(original, position, rotation);
		}

		/// <summary>Destroys a GameObject at the end of the frame.</summary>
		public static void Destroy(Object obj) { Host.doomed.Add((GameObject)obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; internal set; }
		public Transform transform { get; private set; }
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			activeSelf = true;
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.gameObject = this;
			this.components.Add(transform);
			Host.objects.Add(this);
			foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
				AddComponent(type);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Gives the active scene for every object, unlike Unity, where an object kept by
		/// DontDestroyOnLoad belongs to its own separate scene.
		/// </summary>
		public SceneManagement.Scene scene { get { return SceneManagement.SceneManager.GetActiveScene(); } }

		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy)
				Host.SetLive(this, !was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			if (activeInHierarchy)
				Host.Wake(component);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		}

		/// <summary>Depth first, self first; inactive objects only with includeInactive.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		void Collect<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			found.AddRange(components.OfType<T>());
			foreach (var child in transform.children)
				child.gameObject.Collect(found, includeInactive);
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		/// <summary>Calls the named method, private ones too, on every script of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A method that no script has is skipped silently here, whereas Unity's default
			// RequireReceiver option logs an error.
			foreach (var component in components.ToArray())
				Host.Send(component, methodName, value);
		}

		/// <summary>SendMessage on this object and its active children.</summary>
		public void BroadcastMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy)
				return;
			SendMessage(methodName, value);
			foreach (var child in transform.children.ToArray())
				child.gameObject.BroadcastMessage(methodName, value);
		}

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find(string name)
		{
			// Matches the whole name only, unlike Unity, which reads a name containing a slash as
			// a path down the hierarchy.
			return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
		public void BroadcastMessage(string methodName, object value = null) { gameObject.BroadcastMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool awake;
		bool on = true;

		/// <summary>Sends OnEnable or OnDisable when a woken behaviour on an active object changes.</summary>
		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value)
					return;
				on = value;
				if (awake && gameObject.activeInHierarchy)
					Host.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Calls the named method after time seconds of game time.</summary>
		public void Invoke(string methodName, float time)
		{
			Host.After(time, this, () => Host.Send(this, methodName));
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		/// <summary>Kept for the scripts that read or tween it; positions don't scale by it.</summary>
		public Vector3 localScale = Vector3.one;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			var p = position;
			var r = rotation;
			if (parent != null)
				parent.children.Remove(this);
			parent = newParent;
			if (parent != null)
				parent.children.Add(this);
			if (worldPositionStays)
			{
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>The child of that name, inactive ones too.</summary>
		public Transform Find(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }

		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}

	/// <summary>
	/// It has none of Unity's RectTransform members, such as anchors or sizeDelta; here it only
	/// marks which kind of transform an object has.
	/// </summary>
	public class RectTransform : Transform { }
}
