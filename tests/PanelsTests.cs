/*
 * Exercises the menu panels through clicks and frames: the quality menu and its saved level, the
 * settings panel with its blocker and static listener events, the pause overlay, the spinner, and
 * the base button and toggle classes. The static events are unsubscribed in finally so later tests
 * get no stray calls.
 */
using System.Collections.Generic;
using OBTAVEL;
using OBTAVEL.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static FrameworkWorld;

public class PanelsTests
{
	[Fact]
	public void QualityMenuStepsTheLevelSavesItAndAppliesItOnClose()
	{
		Launch("MainMenu");
		Click("ButtonSettings");
		Host.Run(0.3f);
		// One step up shows High, fills the bar to 0.6 and sets level 2 at once; closing through
		// the blocker is expected to give level 3, which a relaunch keeps.
		Click("ButtonQualityUp");
		Assert.Equal("High", Find("TextQuality").GetComponent<Text>().text);
		Assert.Equal(0.6f, Find("QualityBar/QualityFill").GetComponent<RectTransform>().anchorMax.x, 3);
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Click("SettingsBlocker");
		Host.Run(0.3f);
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		Relaunch("MainMenu");
		Assert.Equal(3, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void SettingsOpenOnTheirButtonAndCloseOnTheBlockerTellingListeners()
	{
		var shown = new List<bool>();
		var locks = new List<bool>();
		int clicks = 0;
		// The handlers are kept as locals so finally can remove the exact instances that were
		// added.
		SettingsPanel.Callback onShown = shown.Add;
		CanvasBlocker.Callback onLock = locks.Add;
		CanvasBlocker.ActionCallback onClick = () => clicks++;
		try
		{
			// Subscribing inside Launch's callback captures a first false in shown; the other two
			// events, added after Launch, have no matching first entry.
			Launch("MainMenu", () => SettingsPanel.OnSettingsShown += onShown);
			CanvasBlocker.OnCanvasLocked += onLock;
			CanvasBlocker.OnClick += onClick;
			Click("ButtonSettings");
			Host.Run(0.3f);
			Assert.Equal(Vector3.one, Find("Settings/PanelSettings").transform.localScale);
			Click("SettingsBlocker");
			Host.Run(0.3f);
			Assert.Null(Find("Settings/PanelSettings"));
			Assert.Null(Find("SettingsBlocker"));
			// shown gets false at load, true on open, false on close; locks gets true on open and
			// false on close; the blocker counts one click.
			Assert.Equal(new[] { false, true, false }, shown);
			Assert.Equal(new[] { true, false }, locks);
			Assert.Equal(1, clicks);
		}
		finally
		{
			SettingsPanel.OnSettingsShown -= onShown;
			CanvasBlocker.OnCanvasLocked -= onLock;
			CanvasBlocker.OnClick -= onClick;
		}
	}

	[Fact]
	public void PauseShadeShowsOnEscapeAndResumesOnItsBlockerOrEscape()
	{
		Launch("Level_1_Easy");
		// Listing this level for SleeplessSceneOffer is what makes NeverSleep the expected timeout
		// after resuming.
		SceneLoader.FindOffer<SleeplessSceneOffer>().ScenesList().Add("Level_1_Easy");
		Host.PressKey(KeyCode.Escape);
		Host.Step();
		Assert.True(PauseManager.IsPaused());
		Assert.Equal(0f, Time.timeScale);
		var sign = Find("PauseOverlay/PauseSign");
		Assert.NotNull(sign);
		// The tap that opened it cannot close it before the opening ends.
		Click("PauseBlocker");
		Assert.True(PauseManager.IsPaused());
		Host.Run(0.3f);
		// Once the opening has finished the sign is at full scale, and the next blocker tap
		// resumes.
		Assert.Equal(Vector3.one, sign.transform.localScale);
		Click("PauseBlocker");
		Host.Run(0.3f);
		Assert.False(PauseManager.IsPaused());
		Assert.Equal(1f, Time.timeScale);
		Assert.False(sign.activeSelf);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		// Paused again, the opening tap still cannot close it, and Escape resumes.
		Host.PressKey(KeyCode.Escape);
		Host.Step();
		Click("PauseBlocker");
		Assert.True(PauseManager.IsPaused());
		Host.PressKey(KeyCode.Escape);
		Host.Step();
		Assert.False(PauseManager.IsPaused());
	}

	[Fact]
	public void SpinnerTurnsOneStepEachFrameWhateverItsLength()
	{
		Launch("MainMenu");
		var spinner = Find("Spinner").transform;
		float z = spinner.localEulerAngles.z;
		// Three frames, one of them half a second long, must add exactly 3 degrees, so the turn is
		// per frame rather than per second.
		Host.Step();
		Host.Step(0.5f);
		Host.Step();
		Assert.Equal(z + 3, spinner.localEulerAngles.z, 3);
	}

	/// <summary>
	/// Counter and Switch record what the base classes pass to their protected hooks.
	/// </summary>
	class Counter : ButtonClickHandler
	{
		public int clicks;
		protected override void OnButtonClick() { clicks++; }
	}

	class Switch : ToggleButton
	{
		public readonly List<bool> values = new List<bool>();
		protected override void OnValueChanged(bool val) { values.Add(val); }
		public void Set(bool on) { SetToggle(on); }
	}

	[Fact]
	public void ButtonAndToggleBasesPassOnClicks()
	{
		Launch("MainMenu");
		var counter = Ui("Button").AddComponent<Counter>();
		Host.Click(counter.gameObject);
		Assert.Equal(1, counter.clicks);
		var toggle = Ui("Toggle").AddComponent<Switch>();
		Host.Click(toggle.gameObject);
		// A click turned the toggle on and SetToggle(false) turns it off; both reach
		// OnValueChanged, giving true then false.
		toggle.Set(false);
		Assert.Equal(new[] { true, false }, toggle.values);
	}
}
