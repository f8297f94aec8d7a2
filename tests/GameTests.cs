using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test loads the level "Game" as the example builds it and plays it through the stand-in's player loop.
public class GameTests
{
	readonly StringWriter output = new StringWriter();
	Game game;

	public GameTests()
	{
		// AudioSource.Play writes "sound NAME" on the console; catching it here lets a test look
		// for "sound win".
		Console.SetOut(output);
		GameLevel.Register();
		// LoadLevel only marks the level as pending; the Frame call builds it and runs Awake,
		// Start and Update, so Find on the next line sees the Game object.
		Application.LoadLevel("Game");
		Player.Frame();
		game = GameObject.Find("Game").GetComponent<Game>();
	}

	static string Shown(string name)
	{
		// Screen lines read "OBJECT SPRITE", so the trailing space keeps "1" from matching "10" or
		// "13"; null means the object is inactive or transparent.
		return Player.Screen().FirstOrDefault(line => line.StartsWith(name + " "));
	}

	static bool Clickable(string name)
	{
		GameObject go = GameObject.Find(name);
		return go != null && go.GetComponent<Collider2D>().enabled;
	}

	static void Click(string name, int times = 1)
	{
		for (int i = 0; i < times; i++)
			Player.Click(name);
	}

	static void PickForm(int form)
	{
		Click("b_1");
		// Starting at vibor_1, form 4 takes three forward clicks and lands on vibor_4.
		Click("b_vpered_a", form - 1);
		Click("vibor_1");
	}

	static void MakeJelly()
	{
		Click("b_2");
		for (int colour = 1; colour <= 4; colour++)
		{
			Click("color_apparat1_1");
			// One second is 30 frames, which gives the machine's animation time to run before the
			// next colour.
			Player.Wait(1);
			Click("b_vpered_a1");
		}
	}

	static void Decorate()
	{
		Click("b_3");
		Click("ukr_apparat1_1");
		Player.Wait(1);
	}

	static void AssertStart()
	{
		Assert.True(Clickable("b_1"));
		Assert.False(Clickable("b_2"));
		Assert.False(Clickable("b_3"));
		Assert.Null(GameObject.Find("form"));
		Assert.Null(GameObject.Find("jele"));
		Assert.Null(GameObject.Find("ukr"));
		string[] hidden = { "forma_1", "forma_2", "forma_3", "forma_4", "forma_5", "mi", "ki", "os", "ryb", "pes", "ukr_1", "ukr_2", "ukr_3", "galka", "res" };
		foreach (string name in hidden.Concat(Enumerable.Range(1, 20).Select(i => i.ToString())))
			Assert.Null(Shown(name));
		Assert.False(Clickable("galka"));
		Assert.False(Clickable("res"));
	}

	[Fact]
	public void StartShowsOnlyTheFirstStep()
	{
		AssertStart();
	}

	[Fact]
	public void FormIsBrowsedAndPicked()
	{
		Click("b_1");
		Assert.NotNull(GameObject.Find("form"));
		Assert.Equal("vibor_1 vibor_1 *", Shown("vibor_1"));
		Assert.False(Clickable("b_nazad_a"));
		Click("b_vpered_a", 4);
		Assert.Equal("vibor_1 vibor_5 *", Shown("vibor_1"));
		Assert.False(Clickable("b_vpered_a"));
		Click("b_nazad_a", 2);
		Assert.Equal("vibor_1 vibor_3 *", Shown("vibor_1"));
		Click("vibor_1");
		Assert.NotNull(Shown("forma_3"));
		Assert.NotNull(Shown("os"));
		Assert.Null(GameObject.Find("form"));
		Assert.True(Clickable("b_2"));
	}

	[Fact]
	public void JellyLayersFollowColourAndCount()
	{
		PickForm(1);
		Click("b_2");
		Assert.NotNull(GameObject.Find("jele"));
		for (int colour = 1; colour <= 4; colour++)
		{
			Click("color_apparat1_1");
			Player.Wait(1);
			Assert.Equal(colour, game.s);
			// The expected layer is 3*colour+1, so colours 1 to 4 give objects 4, 7, 10 and 13.
			Assert.NotNull(Shown((4 * colour - (colour - 1)).ToString()));
			Click("b_vpered_a1");
		}
		Assert.False(Clickable("color_apparat1_1"));
		Assert.True(Clickable("b_3"));
	}

	[Fact]
	public void DecorationShowsTheTickAndSitsOnTheFish()
	{
		PickForm(4);
		MakeJelly();
		Click("b_3");
		Click("b_vpered_a3");
		Click("ukr_apparat1_1");
		Assert.Null(Shown("ukr_2"));
		Player.Wait(1);
		Assert.NotNull(Shown("ukr_2"));
		Assert.Equal("galka galka *", Shown("galka"));
		Vector3 position = GameObject.Find("ukr_2").transform.position;
		Assert.Equal((0.6938862f, -0.5882525f), (position.x, position.y));
	}

	[Fact]
	public void FinishLeavesOnlyRestart()
	{
		PickForm(1);
		MakeJelly();
		Decorate();
		Click("galka");
		Assert.True(game.end);
		Assert.Contains("sound win", output.ToString());
		Assert.Equal("res res *", Shown("res"));
		foreach (string name in new[] { "b_1", "b_2", "b_3", "softbar", "PauseBtn" })
			Assert.Null(Shown(name));
		Assert.False(Clickable("PauseBtn"));
	}

	[Fact]
	public void RestartLoadsTheGameAfresh()
	{
		PickForm(1);
		MakeJelly();
		Decorate();
		Click("galka");
		Click("res");
		Game restarted = GameObject.Find("Game").GetComponent<Game>();
		Assert.NotSame(game, restarted);
		Assert.Equal(0, restarted.s);
		Assert.False(restarted.end);
		AssertStart();
	}

	[Fact]
	public void PauseShowsOneWindowAndStopsTime()
	{
		PickForm(1);
		Click("b_2");
		Click("color_apparat1_1");
		Click("PauseBtn");
		Click("PauseBtn");
		Assert.Single(Player.Screen(), line => line.StartsWith("pause(Clone) "));
		Player.Wait(1);
		// MPause set the time scale to 0, so these 30 frames pass no game time and object 4 is
		// expected to stay hidden.
		Assert.Null(Shown("4"));
		Click("resume");
		Assert.False(MPause.shown);
		Assert.Null(Shown("pause(Clone)"));
		Player.Wait(1);
		Assert.NotNull(Shown("4"));
	}

	[Fact]
	public void BackKeyPausesThenLeavesAfterTheEnd()
	{
		Player.Press(KeyCode.Escape);
		Assert.True(MPause.shown);
		Assert.NotNull(Shown("pause(Clone)"));
		Click("resume");
		PickForm(1);
		MakeJelly();
		Decorate();
		Click("galka");
		// The Menu level's builder is empty, so only the level name shows the change.
		Player.Press(KeyCode.Escape);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void AnimationShowsItsFramesRewindsAndCallsBackOnce()
	{
		game.jele.SetActive(true);
		MAnimatedSprite animated = GameObject.Find("color_apparat1_1").GetComponent<MAnimatedSprite>();
		SpriteRenderer renderer = animated.GetComponent<SpriteRenderer>();
		int calls = 0;
		// By frames[6(K-1)+J], indices 7 to 12 are color_apparat2_1 to color_apparat2_6.
		animated.play(7, 12, true, target => calls++);
		string[] seen = new string[15];
		for (int i = 0; i < seen.Length; i++)
		{
			seen[i] = renderer.sprite.name;
			Player.Frame();
		}
		Assert.Equal(new[] { "color_apparat2_1", "color_apparat2_2", "color_apparat2_3", "color_apparat2_4", "color_apparat2_5", "color_apparat2_6" }, seen.Distinct());
		Player.Wait(1);
		Assert.Equal("color_apparat2_1", renderer.sprite.name);
		Assert.Equal(1, calls);
		animated.play(1, 6, false, null);
		Player.Wait(1);
		Assert.Equal("color_apparat1_6", renderer.sprite.name);
	}

	[Fact]
	public void LayersAreDrawnFromTheFarthest()
	{
		string[] order = { "softbar", "forma_1", "mi", "1", "ukr_1", "b_1", "vibor_1", "b_vpered_a" };
		// Inactive renderers are included too, and the layers must rise strictly in the listed
		// order, starting from the softbar at the back.
		int[] layers = order.Select(name => game.transform.root.GetComponentsInChildren<SpriteRenderer>(true).Single(r => r.gameObject.name == name).sortingOrder).ToArray();
		Assert.Equal(layers.OrderBy(layer => layer), layers);
		Assert.Equal(layers.Length, layers.Distinct().Count());
	}
}
