/*
 * Checks the level map and scene switching: buttons change scene through a fade, the map shows
 * saved stars and keeps the chosen difficulty, arrows and swipes move between levels, levels open
 * by saved stars or by watching an ad, and a steep drag downward raises a single swipe-down event.
 * The helpers at the end find a map item by level and difficulty, read the star Animator flags, an
 * image's colour without alpha and the clips now playing, and drive a horizontal drag with the
 * mouse.
 */
using System.Linq;
using OBTAVEL;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static FrameworkWorld;
using Object = UnityEngine.Object;

public class MapTests
{
	[Theory]
	[InlineData("MainMenu", "ButtonLevels", "Map")]
	[InlineData("MainMenu", "ButtonFreePlay", "MapInfinity")]
	[InlineData("MainMenu", "ButtonShop", "ShopTrains")]
	[InlineData("Map", "ButtonMenu", "MainMenu")]
	[InlineData("Map", "ButtonShop", "ShopTrains")]
	[InlineData("MapInfinity", "ButtonMenu", "MainMenu")]
	[InlineData("ShopTrains", "ButtonMenu", "MainMenu")]
	public void ButtonsSwitchScenesThroughAFade(string from, string button, string to)
	{
		Launch(from);
		Click(button);
		float dark = 0;
		// For each frame until the scene changes, keeps the darkest alpha of the Fade image; it
		// must reach 0.8 or more, and Fade must be gone after the switch.
		for (int frame = 0; frame < 60 && Scene == from; frame++, Host.Step())
			dark = Mathf.Max(dark, Find("Fade") ? Find("Fade").GetComponent<Image>().color.a : 0);
		Assert.InRange(dark, 0.8f, 1f);
		Host.Run(0.5f);
		Assert.Equal(to, Scene);
		Assert.Null(Find("Fade"));
	}

	[Fact]
	public void MapShowsSavedStarsAndPlaysTheChosenDifficulty()
	{
		Launch("MainMenu", () => PlayerPrefs.SetInt("Level_1_Easystars", 2));
		Click("ButtonLevels");
		Host.Run(1.5f);
		Assert.Equal(new[] { true, true, false }, Stars(Item(1, "Easy"), "enabled"));

		// The play button is yellow until a difficulty is chosen and green after.
		Assert.Equal(Color.yellow, Tint("Level (1)/ButtonPlay/Image"));

		Click("Level (1)/Easy");
		// Choosing a difficulty plays one of the voice lines n-1 to n-3.
		Assert.Contains(Voices(), new[] { "n-1", "n-2", "n-3" }.Contains);
		Host.Run(2);
		Assert.Equal(Color.green, Tint("Level (1)/ButtonPlay/Image"));
		Click("ButtonNext");
		Click("ButtonPrev");
		Host.Run(2);
		// After Next and Prev the rotor must turn back to an angle between 200 and 220.
		Assert.InRange(Find("Rotor").transform.localEulerAngles.z, 200, 220);
		Click("Level (1)/ButtonPlay");
		Host.Run(1.5f);
		Assert.Equal("Level_1_Easy", Scene);
		// The chosen difficulty is saved under Level_1lastSelect, so after a relaunch the button
		// is green again.
		Assert.Equal(1, PlayerPrefs.GetInt("Level_1lastSelect"));

		Relaunch("Map");
		Assert.Equal(Color.green, Tint("Level (1)/ButtonPlay/Image"));
	}

	[Fact]
	public void ArrowsAndSwipesScrollTheMap()
	{
		Launch("Map", () => PlayerPrefs.SetInt("LastLevel", 2));
		Assert.Equal("Level 2", Find("TextLevelNumber").GetComponent<Text>().text);
		var next = Find("ButtonNext").GetComponent<Button>();
		var prev = Find("ButtonPrev").GetComponent<Button>();
		// With LastLevel 2 the map opens on level 2, where its buttons are live, level 1's are not
		// and Next is disabled.
		Assert.True(Find("Level (2)/Easy").GetComponent<Button>().interactable);
		Assert.False(Find("Level (1)/Easy").GetComponent<Button>().interactable);
		Assert.False(next.interactable);
		Click("ButtonPrev");
		Assert.Equal("Level 1", Find("TextLevelNumber").GetComponent<Text>().text);
		Assert.True(Find("Level (1)/Easy").GetComponent<Button>().interactable);
		Assert.False(prev.interactable);
		Assert.True(next.interactable);
		Click("ButtonNext");
		Assert.Equal("Level 2", Find("TextLevelNumber").GetComponent<Text>().text);
		Assert.False(next.interactable);
		Assert.True(prev.interactable);

		// A drag of +200 goes back a level and -200 forward; a drag of 0 is a tap that starts
		// level 1 Easy.
		Swipe(200);
		Assert.Equal("Level 1", Find("TextLevelNumber").GetComponent<Text>().text);
		Swipe(-200);
		Assert.Equal("Level 2", Find("TextLevelNumber").GetComponent<Text>().text);
		Swipe(200);
		Swipe(0);
		Host.Run(1.5f);
		Assert.Equal("Level_1_Easy", Scene);
	}

	// Which of Level 1 and 2's Easy, Medium, Hard are open for the saved stars.
	[Theory]
	[InlineData("", "100 000")]
	[InlineData("Level_1_Easystars=1", "110 100")]
	[InlineData("Level_1_Mediumstars=2", "111 010")]
	[InlineData("Level_1_Hardstars=3", "101 101")]
	[InlineData("Level_2_Hardstars=-1", "100 001")]
	public void LevelsUnlockBySavedStars(string saved, string open)
	{
		Launch("Map", () =>
		{
			foreach (var pref in saved.Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
				PlayerPrefs.SetInt(pref.Split('=')[0], int.Parse(pref.Split('=')[1]));
		});
		var states = string.Join(" ", new[] { 1, 2 }.Select(n => string.Concat(new[] { "Easy", "Medium", "Hard" }
			.Select(hard => Item(n, hard).isLevelUnlocked ? '1' : '0'))));
		Assert.Equal(open, states);
		// A level opened with -1 shows no stars.
		Assert.DoesNotContain(true, Stars(Item(2, "Hard"), "enabled"));
	}

	[Fact]
	public void WatchingAnAdUnlocksALockedLevel()
	{
		Launch("Map");
		Click("ButtonNext");
		Click("Level (2)/Easy");
		Assert.Equal("Easy", Find("PanelAward/TextDifficulty").GetComponent<Text>().text);
		Click("ButtonClose");
		Assert.Null(Find("PanelAward"));
		Assert.False(Item(2, "Easy").isLevelUnlocked);

		Click("Level (2)/Easy");
		Click("ButtonWatchAd");
		Host.Step();
		Assert.Null(Find("PanelAward"));
		Assert.True(Item(2, "Easy").isLevelUnlocked);
		// Watching the ad opens the level and saves -1 as its stars.
		Assert.Equal(-1, PlayerPrefs.GetInt("Level_2_Easystars"));

		Relaunch("Map");
		Assert.True(Item(2, "Easy").isLevelUnlocked);
		Click("ButtonNext");
		Click("Level (2)/Easy");
		Click("Level (2)/ButtonPlay");
		Host.Run(1.5f);
		Assert.Equal("Level_2_Easy", Scene);
	}

	// A drag held past its end, steeply down to either side.
	[Theory]
	[InlineData(30)]
	[InlineData(-30)]
	public void SteepDragsDownSwipeOnce(float dx)
	{
		Launch("Map");
		int down = 0;
		// The global prefix is needed because the test class has a Swipe method of its own.
		global::Swipe.DoSwipe onDown = () => down++;
		global::Swipe.OnSwipeDown += onDown;
		var from = new Vector3(540, 960, 0);
		// Presses, holds three frames at the point 200 down, then releases; one event is expected
		// for either side.
		Host.SetMouse(from, true);
		for (int frame = 0; frame < 3; frame++)
			Host.SetMouse(from + new Vector3(dx, -200, 0), true);
		Host.SetMouse(from + new Vector3(dx, -200, 0), false);
		Host.Run(0.2f);
		global::Swipe.OnSwipeDown -= onDown;
		Assert.Equal(1, down);
	}

	static MapItem Item(int level, string hard)
	{
		return Object.FindObjectsOfType<MapItem>().Single(m => m.currentLevelNumber == level && m.currentHard.ToString() == hard);
	}

	// The colour of an image, its fading aside.
	static Color Tint(string path)
	{
		var c = Find(path).GetComponent<Image>().color;
		// Alpha is dropped so a fading image still compares equal to its colour.
		return new Color(c.r, c.g, c.b);
	}

	static bool[] Stars(MapItem item, string param)
	{
		return Enumerable.Range(1, 3).Select(i => item.transform.Find("Star (" + i + ")").GetComponent<Animator>().GetBool(param)).ToArray();
	}

	// The clips of the voice lines playing now.
	static string[] Voices()
	{
		return Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying && s.clip).Select(s => s.clip.name).ToArray();
	}

	// A finger dragged across the map, or a tap on its centre.
	static void Swipe(float dx)
	{
		// Presses, moves halfway, reaches the end, then releases; with dx 0 it is a tap.
		var from = new Vector3(540, 960, 0);
		Host.SetMouse(from, true);
		Host.SetMouse(from + new Vector3(dx / 2, 0, 0), true);
		Host.SetMouse(from + new Vector3(dx, 0, 0), true);
		Host.SetMouse(from + new Vector3(dx, 0, 0), false);
		Host.Run(0.2f);
	}
}
