/*
 * Checks free play. The MapInfinity map lists each level's best score from PlayerPrefs and opens
 * on the last played level. A free-play level counts cars, keeps a new best over the saved one,
 * and posts it to the leaderboard whose scores and shown list PlayGamesPlatform records.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static FrameworkWorld;

public class FreePlayTests
{
	[Fact]
	public void FreePlayMapShowsBestScoresAndStartsTheLevel()
	{
		Launch("MapInfinity", () => PlayerPrefs.SetInt("Level_2_EnfScore", 17));
		// A level with no saved score shows an empty text, not a zero.
		Assert.Equal("", Text("Level (1)/TextScore"));
		Assert.Equal("Best score: 17", Text("Level (2)/TextScore"));
		Assert.Equal("Level 1", Text("TextLevelNumber"));
		Click("ButtonNext");
		Assert.Equal("Level 2", Text("TextLevelNumber"));
		Click("Level (2)/ButtonPlay");
		Host.Run(1.5f);
		Assert.Equal("Level_2_Enf", Scene);
		// The map's last played level is where the free-play map opens.
		PlayerPrefs.SetInt("LastLevel", 2);
		Relaunch("MapInfinity");
		Assert.Equal("Level 2", Text("TextLevelNumber"));
		// Level 2 is the last one, so Next is disabled when the map opens there.
		Assert.False(Find("ButtonNext").GetComponent<Button>().interactable);
	}

	[Fact]
	public void FreePlayCountsCarsKeepsTheBestAndPostsIt()
	{
		Launch("Level_1_Enf", () =>
		{
			UnityEngine.Random.InitState(2);
			PlayerPrefs.SetInt("Level_1_EnfScore", 5);
			PlayGamesPlatform.scores.Clear();
		});
		Assert.Equal("0", Text("CarsCounter"));
		// Play works the barriers like a player until ten cars have crossed, which also throws
		// confetti.
		Assert.True(LevelTests.Play(120, () => Text("CarsCounter") == "10"));
		Assert.NotNull(Find("Confetti(Clone)"));

		// Every closed barrier is opened so a car meets a train and the game ends within 3000
		// frames.
		foreach (var barrier in Object.FindObjectsOfType<Barrier>())
			if (barrier.currentBarrierState == Barrier.BarrierState.Closed)
			{
				Host.Tap(barrier.gameObject);
				Host.Step();
			}
		for (int frame = 0; frame < 3000 && !Find("Panel_GameOverObj"); frame++)
			Host.Step();
		int score = int.Parse(Text("CarsCounter"));
		// The saved best was 5, so any final score of 10 or more replaces it and shows as the
		// best.
		Assert.InRange(score, 10, 100);
		Assert.Equal(score, PlayerPrefs.GetInt("Level_1_EnfScore"));
		Assert.Equal("Score: " + score, Text("PanelInfinity/TextScore"));
		Assert.Equal("Best score: " + score, Text("PanelInfinity/TextBestScore"));

		Click("ButtonRating");
		Host.Run(0.5f);
		Assert.Equal(score, PlayGamesPlatform.scores["leaderboard_level_1"]);
		Assert.Equal(new[] { "leaderboard_level_1" }, PlayGamesPlatform.shownLeaderboards);
		Click("ButtonRating");
		Host.Run(0.5f);
		// A second Rating click shows the leaderboard again, so the list holds two entries.
		Assert.Equal(2, PlayGamesPlatform.shownLeaderboards.Count);
	}

	static string Text(string path)
	{
		return Find(path).GetComponent<Text>().text;
	}
}
