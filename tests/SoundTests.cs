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

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void EffectsPlayUnlessTheirGroupIsMuted(bool muted)
	{
		Launch("Level_1_Easy", () => PlayerPrefs.SetInt("AudioMuteFX", muted ? 1 : 0));
		Assert.Equal(!muted, Lines().Contains("n-22"));
		var train = GameController.instance.list_Trains.First(t => !t.isCarFree);
		Assert.Equal(!muted, train.GetComponent<AudioSource>().isPlaying);
	}

	// The voice lines the level plays now.
	static string[] Lines()
	{
		return Object.FindObjectsOfType<SoundTrack>().Select(t => t.AudioSrc.clip.name).Where(n => n.StartsWith("n-")).ToArray();
	}
}
