// A plain stand-in for the Unity engine: a small player loop as Unity runs one. The host registers a builder for each
// level, then runs frames of 1/30 s of game time, clicks on objects by name, key presses, and lists what is on screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		const float FrameTime = 1f / 30;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static string pendingLevel;
		static Dictionary<string, Action> builders = new Dictionary<string, Action>();

		public static void Register(string level, Action build)
		{
			builders[level] = build;
		}

		// Takes an object and its children out of the level: a prefab, which only Instantiate brings in.
		public static GameObject Prefab(GameObject go)
		{
			objects.Remove(go);
			foreach (Transform child in go.transform.children)
				Prefab(child.gameObject);
			return go;
		}

		public static void Frame()
		{
			if (pendingLevel != null)
			{
				foreach (GameObject go in objects.Where(go => go.transform.parent == null).ToArray())
					Object.Destroy(go);
				Application.loadedLevelName = pendingLevel;
				pendingLevel = null;
				builders[Application.loadedLevelName]();
			}
			Time.deltaTime = FrameTime * Time.timeScale;
			foreach (GameObject go in objects.Where(go => go.transform.parent == null).ToArray())
				Wake(go);
			foreach (MonoBehaviour behaviour in Running())
			{
				if (!behaviour.started)
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in Running())
				Send(behaviour, "Update");
			keysDown.Clear();
			// a level loaded in this frame is on screen from the next one, which runs at once
			if (pendingLevel != null)
				Frame();
		}

		public static void Wait(float seconds)
		{
			for (int frames = (int)Math.Round(seconds / FrameTime); frames > 0; frames--)
				Frame();
		}

		// A press and release on the object of that name, only when it is active and its Collider2D is enabled; then a frame.
		public static void Click(string name)
		{
			GameObject go = GameObject.Find(name);
			Collider2D collider = go == null ? null : go.GetComponent<Collider2D>();
			if (collider != null && collider.enabled)
			{
				foreach (Component component in go.components.ToArray())
					Send(component, "OnMouseDown");
				foreach (Component component in go.components.ToArray())
					Send(component, "OnMouseUpAsButton");
			}
			Frame();
		}

		// A key goes down: Input.GetKeyDown sees it for one frame.
		public static void Press(KeyCode key)
		{
			keysDown.Add(key);
			Frame();
		}

		// Each active object whose sprite is not transparent, in drawing order: "OBJECT SPRITE", with " *" where it takes clicks.
		public static List<string> Screen()
		{
			return objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<SpriteRenderer>())
				.Where(renderer => renderer != null && renderer.color.a > 0).OrderBy(renderer => renderer.sortingOrder)
				.Select(renderer => renderer.gameObject.name + " " + (renderer.sprite == null ? "-" : renderer.sprite.name)
					+ (renderer.collider2D != null && renderer.collider2D.enabled ? " *" : "")).ToList();
		}

		internal static void Wake(GameObject root)
		{
			if (!root.activeInHierarchy)
				return;
			foreach (MonoBehaviour behaviour in root.components.OfType<MonoBehaviour>().ToArray())
			{
				if (!behaviour.awoken)
				{
					behaviour.awoken = true;
					Send(behaviour, "Awake");
				}
			}
			foreach (Transform child in root.transform.children.ToArray())
				Wake(child.gameObject);
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			return objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray()
				.Where(behaviour => behaviour.enabled && !behaviour.gameObject.destroyed && behaviour.gameObject.activeInHierarchy);
		}

		// Calls a MonoBehaviour message by name, whatever its access, as Unity does; OnDestroy only where Awake ran.
		internal static void Send(Component component, string message)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour == null || (message == "OnDestroy" && !behaviour.awoken))
				return;
			for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null)
				{
					method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
					return;
				}
			}
		}
	}
}
