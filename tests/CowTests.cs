/*
 * Follows Level_1_Easy's cows under a fixed random seed. The single cow walks at once, other cows
 * spawn later at a z between -12 and -8.1, a cow hit by a train plays dead and leaves a blood
 * decal that grows, and dead cows come back or are parked a few seconds later. Each cow's state is
 * read from its Animator's isWalking and isDead flags.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static FrameworkWorld;
using Object = UnityEngine.Object;

public class CowTests
{
	[Fact]
	public void CowsWalkOverTheRailAndCrashUnderTrains()
	{
		Launch("Level_1_Easy", () => UnityEngine.Random.InitState(1));
		var single = Object.FindObjectOfType<SingleCowController>();
		Host.Run(1);
		Assert.True(Walking(single));
		Assert.Empty(Object.FindObjectsOfType<CowController>());
		Host.Run(2);
		var cow = Object.FindObjectOfType<CowController>();
		Assert.True(Walking(cow));
		Assert.InRange(cow.transform.position.z, -12, -8.1f);

		Assert.True(Until(30, () => Dead(single)));
		var blood = Find("BloodDecal(Clone)");
		Host.Run(0.6f);
		Assert.Equal(10, blood.transform.localScale.x, 1);
		Host.Run(12);
		Assert.True(single.gameObject.activeSelf);
		Assert.False(Dead(single));
		// The revived single cow is either walking again or waiting at its start point.
		Assert.True(Walking(single) || single.transform.position == new Vector3(-25, 0, -8));

		Assert.True(Until(60, () => Object.FindObjectsOfType<CowController>().Any(Dead)));
		cow = Object.FindObjectsOfType<CowController>().First(Dead);
		Host.Run(10.5f);
		Assert.False(cow.gameObject.activeSelf);
		Assert.Equal(new Vector3(25, 0, -12), cow.transform.position);
	}

	static bool Walking(Component cow)
	{
		return cow.GetComponent<Animator>().GetBool("isWalking");
	}

	static bool Dead(Component cow)
	{
		return cow.GetComponent<Animator>().GetBool("isDead");
	}

	/// <summary>
	/// Steps frames until done holds or the game time passes, then asks done once more so a success
	/// on the last frame still counts.
	/// </summary>
	static bool Until(float seconds, System.Func<bool> done)
	{
		for (float end = Time.time + seconds; Time.time < end && !done(); )
			Host.Step();
		return done();
	}
}
