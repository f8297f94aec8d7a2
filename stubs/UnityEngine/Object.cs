// A plain stand-in for the Unity engine (Unity 4 API): objects, components and the level's hierarchy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		// Copies a GameObject with its components and children into the level; references between them follow the copy.
		public static Object Instantiate(Object original)
		{
			Dictionary<object, object> copies = new Dictionary<object, object>();
			// The cast throws on a Component argument, unlike Unity, which clones its GameObject
			// and returns the copied component.
			GameObject clone = Copy((GameObject)original, null, copies);
			clone.name = original.name + "(Clone)";
			foreach (object copy in copies.Values)
			{
				foreach (FieldInfo field in Fields(copy.GetType()))
				{
					object value = field.GetValue(copy);
					if (value != null && copies.ContainsKey(value))
						field.SetValue(copy, copies[value]);
				}
			}
			Player.Wake(clone);
			return clone;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> copies)
		{
			GameObject clone = new GameObject(original.name);
			clone.SetActive(original.activeSelf);
			clone.components.Clear();
			copies[original] = clone;
			foreach (Component component in original.components)
			{
				Component copy = (Component)component.MemberwiseClone();
				copy.gameObject = clone;
				if (copy is MonoBehaviour)
					((MonoBehaviour)copy).awoken = ((MonoBehaviour)copy).started = false;
				clone.components.Add(copy);
				copies[component] = copy;
			}
			clone.transform.children = new List<Transform>();
			clone.transform.parentTransform = null;
			clone.transform.parent = parent;
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, clone.transform, copies);
			return clone;
		}

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (; type != typeof(Object); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return field;
		}

		public static void Destroy(Object obj)
		{
			// Destruction is immediate here, and a Component argument throws, unlike Unity, which
			// delays it to the frame's end and can remove a single component.
			GameObject go = (GameObject)obj;
			foreach (Transform child in go.transform.children.ToArray())
				Destroy(child.gameObject);
			foreach (Component component in go.components)
				Player.Send(component, "OnDestroy");
			go.transform.parent = null;
			go.destroyed = true;
			Player.objects.Remove(go);
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool destroyed;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Player.objects.Add(this);
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
				if (component is T)
					return (T)component;
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// No Awake is sent here until the next frame, unlike Unity, which calls it inside
			// AddComponent on an active object.
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		// As in Unity, finds active objects only.
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Player.objects)
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Collider2D collider2D
		{
			get { return GetComponent<Collider2D>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			foreach (T component in GetComponentsInChildren<T>(false))
				return component;
			return null;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> found = new List<T>();
			Collect(transform, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform at, bool includeInactive, List<T> found) where T : Component
		{
			if (!includeInactive && !at.gameObject.activeInHierarchy)
				return;
			foreach (Component component in at.gameObject.components)
				if (component is T)
					found.Add((T)component);
			foreach (Transform child in at.children)
				Collect(child, includeInactive, found);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		internal Transform parentTransform;

		public Vector3 localPosition { get; set; }

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// Keeps the local position, so the world position moves, unlike Unity, where
				// setting parent keeps the world position.
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public Transform root
		{
			get { return parent == null ? this : parent.root; }
		}
	}
}
