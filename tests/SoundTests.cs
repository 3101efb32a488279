/*
 * Checks the level's voice lines: on a hard level n-22 plays, then one of n-23 to n-26, then none.
 * With the effects group muted no line and no train sound starts.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static FrameworkWorld;
using Object = UnityEngine.Object;

public class SoundTests
{
	[Fact]
	public void VoiceLinesPlayOneAfterAnother()
	{
		Launch("Level_1_Hard");
		Assert.Equal(new[] { "n-22" }, Lines());
		Host.Run(0.6f);
		Assert.Contains(Assert.Single(Lines()), new[] { "n-23", "n-24", "n-25", "n-26" });
		Host.Run(0.6f);
		Assert.Empty(Lines());
		Assert.False(SoundEffectsController.instance.isTalkingNow);
	}

	[Fact]
	public void EffectsStaySilentWhileTheirGroupIsMuted()
	{
		Launch("Level_1_Easy", () => PlayerPrefs.SetInt("AudioMuteFX", 1));
		Assert.DoesNotContain("n-22", Lines());
		Assert.False(SoundEffectsController.instance.isTalkingNow);
		var train = GameController.instance.list_Trains.First(t => !t.isCarFree);
		Assert.False(train.GetComponent<AudioSource>().isPlaying);
	}

	// The voice lines the level plays now.
	static string[] Lines()
	{
		// Voice lines are told apart by clip names beginning "n-" among all SoundTrack objects.
		return Object.FindObjectsOfType<SoundTrack>().Select(t => t.AudioSrc.clip.name).Where(n => n.StartsWith("n-")).ToArray();
	}
}
