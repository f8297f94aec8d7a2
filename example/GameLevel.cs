// The host's part: the level "Game" as the Unity scene would hold it (scenes are not written as files),
// and an empty level "Menu" (its scene and scripts are not part of this project).
using UnityEngine;

public static class GameLevel
{
	public static void Register()
	{
		Player.Register("Game", Build);
		Player.Register("Menu", () => { });
	}

	// z as the scene layers them: the softbar behind, the panels' contents in front
	static void Build()
	{
		GameObject root = new GameObject("Game");
		Game game = root.AddComponent<Game>();
		Sprite(root, "softbar", 9);
		for (int i = 1; i <= 5; i++)
			Sprite(root, "forma_" + i, 8);
		foreach (string animal in new[] { "mi", "ki", "os", "ryb", "pes" })
			Sprite(root, animal, 7);
		for (int i = 1; i <= 20; i++)
			Sprite(root, i.ToString(), 6);
		for (int i = 1; i <= 3; i++)
			Sprite(root, "ukr_" + i, 5);
		foreach (string name in new[] { "b_1", "b_2", "b_3", "galka", "res", "PauseBtn" })
			Button(root, name, 4);
		foreach (string name in new[] { "DownSnd", "UpSnd", "jeles", "tu", "win" })
		{
			GameObject sound = Object(root, name, 0);
			sound.AddComponent<AudioSource>();
			sound.AddComponent<MSound>();
		}
		game.form = Panel(root, "form", "", "vibor_1");
		game.jele = Panel(root, "jele", "1", "color_apparat1_1");
		game.ukr = Panel(root, "ukr", "3", "ukr_apparat1_1");
		Animated(GameObject.Find("color_apparat1_1"), "color_apparat", 5);
		Animated(GameObject.Find("ukr_apparat1_1"), "ukr_apparat", 3);

		// the prefabs, drawn over the level
		GameObject pause = Sprite(null, "pause", -1);
		pause.GetComponent<SpriteRenderer>().sortingOrder = 100;
		Button(pause, "resume", -1).GetComponent<SpriteRenderer>().sortingOrder = 101;
		pause.AddComponent<MPause>();
		game.pause = Player.Prefab(pause);
		GameObject finish = Sprite(null, "finish", -1);
		finish.AddComponent<MFinish>().label = finish.AddComponent<TextMesh>();
		game.finish = Player.Prefab(finish);
	}

	// a panel: its choice button and the arrows, forward and back, each with its disabled sprite
	static GameObject Panel(GameObject root, string name, string suffix, string choice)
	{
		GameObject panel = Object(root, name, 3);
		Button(panel, choice, 2).GetComponent<SpriteRenderer>().sprite = Resources.Load(choice, typeof(Sprite)) as Sprite;
		foreach (string arrow in new[] { "b_vpered_", "b_nazad_" })
		{
			Button(panel, arrow + "a" + suffix, 1);
			Sprite(panel, arrow + "b" + suffix, 1);
		}
		return panel;
	}

	// frames[6(K-1)+J] is PREFIXK_J
	static void Animated(GameObject go, string prefix, int kinds)
	{
		MAnimatedSprite animated = go.AddComponent<MAnimatedSprite>();
		animated.frames = new Sprite[6 * kinds + 1];
		for (int i = 1; i < animated.frames.Length; i++)
			animated.frames[i] = new Sprite { name = prefix + ((i - 1) / 6 + 1) + "_" + ((i - 1) % 6 + 1) };
	}

	static GameObject Object(GameObject parent, string name, float z)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent == null ? null : parent.transform;
		go.transform.position = new Vector3(0, 0, z);
		return go;
	}

	static GameObject Sprite(GameObject parent, string name, float z)
	{
		GameObject go = Object(parent, name, z);
		go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
		go.AddComponent<MSprite>();
		return go;
	}

	static GameObject Button(GameObject parent, string name, float z)
	{
		GameObject go = Object(parent, name, z);
		go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
		go.AddComponent<BoxCollider2D>();
		go.AddComponent<MButton>();
		return go;
	}
}
