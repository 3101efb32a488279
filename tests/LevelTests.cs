/*
 * Plays whole levels through FrameworkWorld: a win from the map, a crash that slows time and ends
 * the game, pause and resume, the star on a train, stars by the timer, crossing rules, and level
 * parameters read from XML under a comma culture. Random seeds set before launch keep trains and
 * cars the same from run to run. State is read from GameController.instance, PlayerPrefs and UI
 * texts. Play at the end opens and closes barriers the way a player would and is also used by
 * FreePlayTests.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static FrameworkWorld;
using Object = UnityEngine.Object;

public class LevelTests
{
	[Fact]
	public void PlayingALevelToTheEndSavesStarsByTheTimer()
	{
		Launch("Map", () => UnityEngine.Random.InitState(3));
		Click("Level (1)/ButtonPlay");
		Host.Run(1.5f);
		Assert.Equal("Level_1_Easy", Scene);
		Assert.Equal("0/10", Text("CarsCounter"));
		// Waits until a train carrying wagons (isCarFree false) has come into the level.
		Assert.True(Play(120, () => Game.list_Trains.Any(t => !t.isCarFree)));
		var train = Game.list_Trains.First(t => !t.isCarFree);
		// Each wagon slot must hold a wagon parented to it, the slots 8 apart behind the engine at
		// z -9, -17 and -25.
		Assert.All(train.list_TrainVagonPos, pos => Assert.True(pos.currentVagon && pos.currentVagon.transform.parent == pos.transform));
		Assert.Equal(new[] { -9f, -17, -25 }, train.list_TrainVagonPos.Select(pos => pos.transform.localPosition.z));

		Assert.True(Play(60, () => Text("CarsCounter") == "5/10"));
		Assert.True(Play(60, () => Game.currentGameState != GameController.GameState.gameGoing));
		Assert.NotNull(Find("Panel_WinObjs"));
		// A win inside the three-star time saves 3 stars for the level and sets the star total to
		// 10, which TextMoney shows.
		Assert.Equal(3, PlayerPrefs.GetInt("Level_1_Easystars"));
		Assert.Equal(10, PlayerPrefs.GetInt("starsCount"));
		Assert.Equal(PlayerPrefs.GetInt("starsCount").ToString(), Text("TextMoney"));
		// Every loaded train keeps three busy wagons.
		Assert.Equal(3 * Game.list_Trains.Count(t => !t.isCarFree), Game.list_Vagons.Count(v => v.isBusyNow));

		Click("Panel_WinObjs/ButtonNext");
		Host.Run(2.5f);
		Assert.Equal("Map", Scene);
		// Back on the map, level 1 Easy plays its star animations and level 2 Easy is open.
		var easy = Object.FindObjectsOfType<MapItem>().Single(m => m.currentLevelNumber == 1 && m.currentHard == MapItem.Difficulty.Easy);
		Assert.All(easy.GetComponentsInChildren<Animator>().Where(a => a.name.StartsWith("Star")), a => Assert.True(a.GetBool("Trigger")));
		Assert.True(Object.FindObjectsOfType<MapItem>().Single(m => m.currentLevelNumber == 2 && m.currentHard == MapItem.Difficulty.Easy).isLevelUnlocked);
	}

	[Fact]
	public void ATrainHittingACarSlowsTimeAndEndsTheGame()
	{
		Launch("Level_1_Easy", () => UnityEngine.Random.InitState(1));
		// Opening Barrier (2) at the start, with seed 1, lets a car reach a train and ends the
		// game.
		Host.Tap(Find("Barrier (2)"));
		Host.Step();
		Assert.Equal(Barrier.BarrierState.Open, Find("Barrier (2)").GetComponent<Barrier>().currentBarrierState);
		for (int frame = 0; frame < 3000 && Game.currentGameState == GameController.GameState.gameGoing; frame++)
			Host.Step();
		Assert.Equal(GameController.GameState.gameOver, Game.currentGameState);
		// Once the game is over, every barrier is closed.
		Assert.All(Object.FindObjectsOfType<Barrier>(), b => Assert.Equal(Barrier.BarrierState.Closed, b.currentBarrierState));
		float slowest = 1;
		// Records the lowest time scale before the game-over panel shows; it must slow to between
		// 0.1 and 0.5 and be back to 1 three seconds later.
		for (int frame = 0; frame < 300 && !Find("Panel_GameOverObj"); frame++, Host.Step())
			slowest = Mathf.Min(slowest, Time.timeScale);
		Assert.InRange(slowest, 0.1f, 0.5f);
		Assert.NotNull(Find("Panel_GameOverObj"));
		// PanelInfinity belongs only to free play and is absent in this level.
		Assert.Null(Find("PanelInfinity"));
		Host.Run(3);
		Assert.Equal(1, Time.timeScale);

		Click("Panel_GameOverObj/ButtonAgain");
		Host.Run(0.5f);
		Assert.Null(Find("Panel_GameOverObj"));
		Assert.Equal(GameController.GameState.gameGoing, Game.currentGameState);
		// Again restarts the level with the counter at zero and two cars already out.
		Assert.Equal("0/10", Text("CarsCounter"));
		Assert.Equal(2, Game.list_Cars.Count(c => !c.isCarFree));

		// Barrier (1) up: a car of Way (1) runs into a train's front from the camera's side (a far
		// crash, the train's z at least the car's). It enters the train's sensor first, the camera
		// switches to the second look point, and the crash ends the game.
		Host.Tap(Find("Barrier (1)"));
		for (int frame = 0; frame < 3000 && Game.currentGameState == GameController.GameState.gameGoing; frame++)
			Host.Step();
		// The camera must sit at LookPointSecond when the crash ends the game, still be in slow
		// motion, and stay there once the panel is up.
		Assert.Equal(Find("LookPointSecond").transform.position, Camera.main.transform.position);
		Assert.True(Time.timeScale < 1);
		Host.Run(5);
		Assert.NotNull(Find("Panel_GameOverObj"));
		Assert.Equal(Find("LookPointSecond").transform.position, Camera.main.transform.position);
	}

	[Fact]
	public void PauseFreezesTheLevelUntilResumed()
	{
		Launch("Level_1_Easy");
		Host.Run(2);
		Click("ButtonPause");
		Assert.NotNull(Find("Panel_PauseObj"));
		Assert.Equal(0, Time.timeScale);
		// Car positions are stored while time scale is 0 and must be the same a second later.
		var cars = Game.list_Cars.Select(c => c.transform.position).ToArray();
		Host.Run(1);
		Assert.Equal(cars, Game.list_Cars.Select(c => c.transform.position).ToArray());

		Click("ButtonPauseNext");
		Host.Run(0.5f);
		Assert.Null(Find("Panel_PauseObj"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(GameController.GameState.gameGoing, Game.currentGameState);
		Host.Run(0.5f);
		// After the panel closes the cars move again.
		Assert.NotEqual(cars, Game.list_Cars.Select(c => c.transform.position).ToArray());

		Click("ButtonPause");
		Click("Panel_PauseObj/ButtonMenu");
		Host.Run(1.5f);
		Assert.Equal("Map", Scene);
	}

	[Fact]
	public void TappingATrainsStarAddsTenStars()
	{
		Launch("Level_1_Easy", () =>
		{
			UnityEngine.Random.InitState(4);
			PlayerPrefs.SetInt("starsCount", 5);
		});
		// Waits until a loaded train is within 20 of x 0, where its star can be tapped.
		Assert.True(Play(60, () => Game.list_Trains.Any(t => !t.isCarFree && Mathf.Abs(t.transform.position.x) < 20)));
		var star = Game.list_Trains.First(t => !t.isCarFree).transform.Find("Star").gameObject;
		Assert.True(star.activeSelf);
		Host.Tap(star);
		Host.Step();
		Assert.False(star.activeSelf);
		// The saved star total rises from 5 to 15.
		Assert.Equal(15, PlayerPrefs.GetInt("starsCount"));
		Assert.Equal("15", Text("TextMoney"));

		Click("ButtonPause");
		Click("Panel_PauseObj/ButtonAgain");
		Host.Run(0.5f);
		// Restarting from the pause panel shows the star again.
		Assert.True(star.activeSelf);
	}

	// Level_1_Easy gives three stars under 60 seconds and two under 120; the bar of the stars to
	// win shrinks as the time runs out.
	[Theory]
	[InlineData(100, 2, 100 / 3f)]
	[InlineData(125, 1, 0)]
	public void WinningSavesStarsByTheTimer(float seconds, int stars, float bar)
	{
		Launch("Level_1_Easy");
		// Steps of a quarter second reach the time quickly; at 100 seconds the two-star bar is
		// 100/3 wide, and at 125 the one-star bar is 0.
		for (float end = Time.time + seconds; Time.time < end; )
			Host.Step(0.25f);
		Assert.Equal(bar, Find("Timer (" + stars + ")/ProgressBar").GetComponent<RectTransform>().sizeDelta.x, 0);
		// Pressing X ends the level as a win, which the saved stars and the win panel checked next
		// bear out.
		Host.PressKey(KeyCode.X);
		Host.Run(2);
		Assert.Equal(stars, PlayerPrefs.GetInt("Level_1_Easystars"));
		Assert.Equal(stars, Find("Panel_WinObjs").GetComponentsInChildren<Animator>().Count(a => a.GetBool("Trigger")));
	}

	// A car of the road (Way (2)) and then one of the street (Way (3)) drive into level 2's crossing;
	// the street's waits or not, and both get across.
	[Theory]
	[InlineData(Intersection.IntersectionType.standard, false, true, true)]
	[InlineData(Intersection.IntersectionType.standard, true, true, false)]
	[InlineData(Intersection.IntersectionType.onlyRules, false, true, true)]
	[InlineData(Intersection.IntersectionType.onlyRules, false, false, false)]
	public void CrossingsHoldCarsByTheirRules(Intersection.IntersectionType type, bool ignoreStreet, bool rules, bool streetWaits)
	{
		Launch("Level_2_Easy", () => UnityEngine.Random.InitState(1));
		// Stopping the coroutines and ending every car's way leaves only the two cars placed by
		// hand.
		Game.StopAllCoroutines();
		Game.list_Cars.ForEach(c => c.FinishWayEnded());
		Car(0, "Way (2)", new Vector3(2, 0, 38));
		var street = Car(1, "Way (3)", new Vector3(-11, 0, 32));
		var crossing = Object.FindObjectOfType<Intersection>();
		crossing.currentIntersectionType = type;
		if (ignoreStreet)
			crossing.list_IgnoreWay.Add(street.currentWayPath);
		if (!rules)
			crossing.list_Rules.Clear();

		// If the street car's x stays the same over 0.2 seconds, it is waiting at the crossing.
		Host.Run(0.6f);
		float x = street.transform.position.x;
		Host.Run(0.2f);
		Assert.Equal(streetWaits, x == street.transform.position.x);
		Host.Run(4.5f);
		// After 4.5 seconds both cars are across: no car on the crossing and the street car past x
		// 8.
		Assert.Empty(crossing.list_CarsOnIntersection);
		Assert.DoesNotContain(Game.list_Cars, c => c.isCarOnIntersection);
		Assert.True(street.transform.position.x > 8);
	}

	[Fact]
	public void LevelParamsReadDotsOnACommaLocale()
	{
		var dir = Path.Combine(Path.GetTempPath(), "obtavel-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(dir, "Levels"));
		// A byte order mark and a dot decimal; under ru-RU, where the decimal separator is a
		// comma, the value must still read as 2.5.
		File.WriteAllText(Path.Combine(dir, "Levels", "Level_Test.xml"), "\uFEFF<Params><param key=\"minCarDelay\" value=\"2.5\" /></Params>");
		// A fresh folder under the temp path, named by a Guid, is pointed to by OBTAVEL_RESOURCES
		// during launch setup.
		Launch("RateMeScene", () => Environment.SetEnvironmentVariable("OBTAVEL_RESOURCES", dir));
		var culture = CultureInfo.CurrentCulture;
		try
		{
			CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
			LevelParams.currentLevelName = "Level_Test";
			Assert.Equal(2.5f, LevelParams.LoadParams()["minCarDelay"]);
		}
		finally
		{
			// The culture and the variable are restored even if the assert fails.
			CultureInfo.CurrentCulture = culture;
			Environment.SetEnvironmentVariable("OBTAVEL_RESOURCES", null);
		}
	}

	/// <summary>
	/// Takes a pooled car by its index, places it on the named way and moves it to the given point.
	/// </summary>
	static CarEngine Car(int pooled, string way, Vector3 at)
	{
		var car = Game.list_Cars[pooled];
		car.PlaceCar(Find(way).GetComponent<WayPath>());
		car.transform.position = at;
		return car;
	}

	static GameController Game { get { return GameController.instance; } }

	static string Text(string name)
	{
		return Find(name).GetComponent<Text>().text;
	}

	// Frames as a player plays them: barriers open while no train is near the crossing, closed while
	// one is; true once done holds, false after the seconds pass.
	public static bool Play(float seconds, Func<bool> done)
	{
		for (float end = Time.time + seconds; Time.time < end; )
		{
			if (done())
				return true;
			// A train counts as near when a loaded train is within 45 of x 0.
			bool train = Game.list_Trains.Any(t => !t.isCarFree && Mathf.Abs(t.transform.position.x) < 45);
			// The comparison is true for a barrier open while a train is near or closed while none
			// is; the first such barrier is tapped, one per frame.
			var barrier = Object.FindObjectsOfType<Barrier>().FirstOrDefault(b => (b.currentBarrierState == Barrier.BarrierState.Open) == train);
			if (barrier)
				Host.Tap(barrier.gameObject);
			Host.Step();
		}
		return false;
	}
}
