/*
 * Drives Level_1_Easy's debug panel: its buttons change the running train's live speed and the
 * minimum and maximum of the train speed range, which the panel prints in Russian.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static FrameworkWorld;

public class DebuggerTests
{
	[Fact]
	public void DebuggerSetsTheTrainSpeedRangeAndLiveSpeeds()
	{
		Launch("Level_1_Easy");
		var game = GameController.instance;
		Assert.Equal("Диапазон мин= 10 макс: 14", Text("TextInfo"));
		var train = game.list_Trains.Single(t => !t.isCarFree);
		float speed = train.speed;
		Assert.InRange(speed, 10, 14);
		Assert.Equal("\n" + train.name + " speed: " + speed, Text("TextInfoTrains"));
		Click("ButtonActiveValPlus");
		// One plus click adds 0.4 to the live speed.
		Assert.Equal(speed + 0.4f, train.speed, 3);
		Click("ButtonMinValPlus");
		Click("ButtonMaxValMinus");
		// The minimum rose by 0.4 from 10 and the maximum fell by 0.4 from 14.
		Assert.Equal("Диапазон мин= 10.4 макс: 13.6", Text("TextInfo"));

		// The minimum pushes the maximum up and the maximum pushes the minimum down; neither reaches zero.
		for (int i = 0; i < 10; i++)
			Click("ButtonMinValPlus");
		Assert.InRange(game.maxTrainSpeed - game.minTrainSpeed, -0.001f, 0.5f);
		Assert.InRange(game.maxTrainSpeed, 14, 16);
		for (int i = 0; i < 50; i++)
			Click("ButtonMaxValMinus");
		for (int i = 0; i < 50; i++)
			Click("ButtonMinValMinus");
		Assert.InRange(game.minTrainSpeed, 0, 0.4f);
		Assert.InRange(game.maxTrainSpeed, game.minTrainSpeed, 1);
	}

	static string Text(string path)
	{
		return Find(path).GetComponent<Text>().text;
	}
}
