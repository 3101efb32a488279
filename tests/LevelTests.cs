using System;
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
		Assert.True(Play(120, () => Game.list_Trains.Any(t => !t.isCarFree)));
		var train = Game.list_Trains.First(t => !t.isCarFree);
		Assert.All(train.list_TrainVagonPos, pos => Assert.True(pos.currentVagon && pos.currentVagon.transform.parent == pos.transform));
		Assert.Equal(new[] { -9f, -17, -25 }, train.list_TrainVagonPos.Select(pos => pos.transform.localPosition.z));

		Assert.True(Play(60, () => Text("CarsCounter") == "5/10"));
		Assert.True(Play(60, () => Game.currentGameState != GameController.GameState.gameGoing));
		Assert.NotNull(Find("Panel_WinObjs"));
		Assert.Equal(3, PlayerPrefs.GetInt("Level_1_Easystars"));
		Assert.Equal(10, PlayerPrefs.GetInt("starsCount"));
		Assert.Equal(PlayerPrefs.GetInt("starsCount").ToString(), Text("TextMoney"));
		Assert.Equal(3 * Game.list_Trains.Count(t => !t.isCarFree), Game.list_Vagons.Count(v => v.isBusyNow));

		Click("Panel_WinObjs/ButtonNext");
		Host.Run(2.5f);
		Assert.Equal("Map", Scene);
		var easy = Object.FindObjectsOfType<MapItem>().Single(m => m.currentLevelNumber == 1 && m.currentHard == MapItem.Difficulty.Easy);
		Assert.All(easy.GetComponentsInChildren<Animator>().Where(a => a.name.StartsWith("Star")), a => Assert.True(a.GetBool("Trigger")));
		Assert.True(Object.FindObjectsOfType<MapItem>().Single(m => m.currentLevelNumber == 2 && m.currentHard == MapItem.Difficulty.Easy).isLevelUnlocked);
	}

	[Fact]
	public void ATrainHittingACarSlowsTimeAndEndsTheGame()
	{
		Launch("Level_1_Easy", () => UnityEngine.Random.InitState(1));
		Host.Tap(Find("Barrier (2)"));
		Host.Step();
		Assert.Equal(Barrier.BarrierState.Open, Find("Barrier (2)").GetComponent<Barrier>().currentBarrierState);
		for (int frame = 0; frame < 3000 && Game.currentGameState == GameController.GameState.gameGoing; frame++)
			Host.Step();
		Assert.Equal(GameController.GameState.gameOver, Game.currentGameState);
		Assert.All(Object.FindObjectsOfType<Barrier>(), b => Assert.Equal(Barrier.BarrierState.Closed, b.currentBarrierState));
		float slowest = 1;
		for (int frame = 0; frame < 300 && !Find("Panel_GameOverObj"); frame++, Host.Step())
			slowest = Mathf.Min(slowest, Time.timeScale);
		Assert.InRange(slowest, 0.1f, 0.5f);
		Assert.NotNull(Find("Panel_GameOverObj"));
		Assert.Null(Find("PanelInfinity"));
		Host.Run(3);
		Assert.Equal(1, Time.timeScale);

		Click("Panel_GameOverObj/ButtonAgain");
		Host.Run(0.5f);
		Assert.Null(Find("Panel_GameOverObj"));
		Assert.Equal(GameController.GameState.gameGoing, Game.currentGameState);
		Assert.Equal("0/10", Text("CarsCounter"));
		Assert.Equal(2, Game.list_Cars.Count(c => !c.isCarFree));
	}

	[Fact]
	public void PauseFreezesTheLevelUntilResumed()
	{
		Launch("Level_1_Easy");
		Host.Run(2);
		Click("ButtonPause");
		Assert.NotNull(Find("Panel_PauseObj"));
		Assert.Equal(0, Time.timeScale);
		var cars = Game.list_Cars.Select(c => c.transform.position).ToArray();
		Host.Run(1);
		Assert.Equal(cars, Game.list_Cars.Select(c => c.transform.position).ToArray());

		Click("ButtonPauseNext");
		Host.Run(0.5f);
		Assert.Null(Find("Panel_PauseObj"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(GameController.GameState.gameGoing, Game.currentGameState);
		Host.Run(0.5f);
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
		Assert.True(Play(60, () => Game.list_Trains.Any(t => !t.isCarFree && Mathf.Abs(t.transform.position.x) < 20)));
		var star = Game.list_Trains.First(t => !t.isCarFree).transform.Find("Star").gameObject;
		Assert.True(star.activeSelf);
		Host.Tap(star);
		Host.Step();
		Assert.False(star.activeSelf);
		Assert.Equal(15, PlayerPrefs.GetInt("starsCount"));
		Assert.Equal("15", Text("TextMoney"));

		Click("ButtonPause");
		Click("Panel_PauseObj/ButtonAgain");
		Host.Run(0.5f);
		Assert.True(star.activeSelf);
	}

	// Level_1_Easy gives three stars under 60 seconds and two under 120; the bar of the stars to
	// win shrinks as the time runs out.
	[Theory]
	[InlineData(50, 3, 100 / 6f)]
	[InlineData(100, 2, 100 / 3f)]
	[InlineData(125, 1, 0)]
	public void WinningSavesStarsByTheTimer(float seconds, int stars, float bar)
	{
		Launch("Level_1_Easy");
		for (float end = Time.time + seconds; Time.time < end; )
			Host.Step(0.25f);
		Assert.Equal(bar, Find("Timer (" + stars + ")/ProgressBar").GetComponent<RectTransform>().sizeDelta.x, 0);
		Host.PressKey(KeyCode.X);
		Host.Run(2);
		Assert.Equal(stars, PlayerPrefs.GetInt("Level_1_Easystars"));
		Assert.Equal(stars, Find("Panel_WinObjs").GetComponentsInChildren<Animator>().Count(a => a.GetBool("Trigger")));
	}

	// Two cars drive side by side into a crossing, one a little ahead; the one behind waits or not.
	[Theory]
	[InlineData(Intersection.IntersectionType.standard, false, true, true)]
	[InlineData(Intersection.IntersectionType.standard, true, true, false)]
	[InlineData(Intersection.IntersectionType.onlyRules, false, true, true)]
	[InlineData(Intersection.IntersectionType.onlyRules, false, false, false)]
	public void CrossingsHoldCarsByTheirRules(Intersection.IntersectionType type, bool ignoreSecond, bool mainFirst, bool secondWaits)
	{
		Launch("RateMeScene");
		var main = Car(-3, mainFirst ? -5 : -8);
		var other = Car(3, mainFirst ? -8 : -5);
		var second = mainFirst ? other : main;
		var crossing = new GameObject("Intersection");
		crossing.AddComponent<BoxCollider>().size = new Vector3(20, 4, 4);
		crossing.GetComponent<BoxCollider>().isTrigger = true;
		var rules = crossing.AddComponent<Intersection>();
		rules.currentIntersectionType = type;
		rules.list_Rules.Add(new Intersection.IntersectionRule { mainWay = main.currentWayPath, list_OtherWays = { other.currentWayPath } });
		if (ignoreSecond)
			rules.list_IgnoreWay.Add(second.currentWayPath);

		Host.Run(0.6f);
		float z = second.transform.position.z;
		Host.Run(0.2f);
		Assert.Equal(secondWaits, z == second.transform.position.z);
		Host.Run(1.5f);
		Assert.InRange(second.transform.position.z, 2, 100);
	}

	static CarEngine Car(float x, float z)
	{
		var way = new GameObject("Way");
		var end = new GameObject("WayPoint (1)");
		end.transform.SetParent(way.transform, false);
		end.transform.position = new Vector3(x, 0, 100);
		end.AddComponent<WayPoint>().maxSpeed = 10;
		var car = new GameObject("Car");
		car.transform.position = new Vector3(x, 0, z);
		car.transform.LookAt(end.transform);
		car.AddComponent<Rigidbody>().isKinematic = true;
		car.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4);
		var engine = car.AddComponent<CarEngine>();
		engine.currentWayPath = way.AddComponent<WayPath>();
		engine.isCarFree = false;
		return engine;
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
			bool train = Game.list_Trains.Any(t => !t.isCarFree && Mathf.Abs(t.transform.position.x) < 45);
			var barrier = Object.FindObjectsOfType<Barrier>().FirstOrDefault(b => (b.currentBarrierState == Barrier.BarrierState.Open) == train);
			if (barrier)
				Host.Tap(barrier.gameObject);
			Host.Step();
		}
		return false;
	}
}
