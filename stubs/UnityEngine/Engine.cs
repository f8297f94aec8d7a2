// A plain stand-in for the Unity engine (Unity 4 API): resources, levels, input, time and the log.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		// A Sprite named NAME when Resources/NAME.png is beside the program, a TextAsset from Resources/NAME.txt, else null.
		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (systemTypeInstance == typeof(Sprite) && File.Exists(file + ".png"))
				return new Sprite { name = Path.GetFileName(path) };
			if (systemTypeInstance == typeof(TextAsset) && File.Exists(file + ".txt"))
				return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
			return null;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		// As in Unity, the level changes before the next frame: its objects are destroyed and the named one is built.
		public static void LoadLevel(string name)
		{
			Player.pendingLevel = name;
		}
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Player.keysDown.Contains(key);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}
}
