using System;
using System.Collections.Generic;
using OBTAVEL;
using OBTAVEL.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static FrameworkWorld;

public class PanelsTests
{
	// A panel as a scene would hold it: fields set before it wakes, a blocker and the panel itself.
	static T Panel<T>() where T : DialoguePanel
	{
		var root = Ui(typeof(T).Name);
		root.SetActive(false);
		var panel = root.AddComponent<T>();
		panel.blocker = Ui("Blocker", root);
		panel.pannel = Ui("Pannel", root).GetComponent<RectTransform>();
		root.SetActive(true);
		return panel;
	}

	[Fact]
	public void QualityMenuStepsTheLevelSavesItAndAppliesItOnClose()
	{
		Launch("MainMenu");
		var root = Ui("Quality");
		root.SetActive(false);
		var menu = root.AddComponent<QualitySettingsMenu>();
		menu.levelName = Ui("Name", root).AddComponent<Text>();
		menu.fillProgress = Ui("Fill", root).GetComponent<RectTransform>();
		menu.increaseLevel = Ui("Up", root).AddComponent<PointerClickHandler>();
		menu.decreaseLevel = Ui("Down", root).AddComponent<PointerClickHandler>();
		root.SetActive(true);
		Host.Click(menu.increaseLevel.gameObject);
		Assert.Equal("High", menu.levelName.text);
		Assert.Equal(0.6f, menu.fillProgress.anchorMax.x, 3);
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		root.SetActive(false);
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		Relaunch("MainMenu");
		Assert.Equal(3, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void SettingsPanelOpensAndClosesOnItsBlockerAndTellsListeners()
	{
		Launch("MainMenu");
		var shown = new List<bool>();
		SettingsPanel.Callback onShown = shown.Add;
		SettingsPanel.OnSettingsShown += onShown;
		try
		{
			var settings = Panel<SettingsPanel>();
			settings.OpenSettingsPannel();
			Host.Run(0.3f);
			Assert.True(settings.blocker.activeSelf);
			Assert.Equal(Vector3.one, settings.pannel.localScale);
			Host.Click(settings.blocker);
			Host.Run(0.3f);
			Assert.False(settings.pannel.gameObject.activeSelf);
			Assert.False(settings.blocker.activeSelf);
			Assert.Equal(new[] { false, true, false }, shown);
		}
		finally
		{
			SettingsPanel.OnSettingsShown -= onShown;
		}
	}

	[Fact]
	public void PausePanelPausesOnEscapeAndResumesOnItsBlocker()
	{
		Launch("MainMenu");
		SceneLoader.FindOffer<SleeplessSceneOffer>().ScenesList().Add("MainMenu");
		var pause = Panel<PausePanel>();
		try
		{
			Host.Step();
			Host.PressKey(KeyCode.Escape);
			Host.Step();
			Assert.True(PauseManager.IsPaused());
			Assert.Equal(0f, Time.timeScale);
			Assert.True(pause.pannel.gameObject.activeSelf);
			// The tap that opened it cannot close it before the opening ends.
			Host.Click(pause.blocker);
			Assert.True(PauseManager.IsPaused());
			Host.Run(0.3f);
			Assert.Equal(Vector3.one, pause.pannel.localScale);
			Host.Click(pause.blocker);
			Host.Run(0.3f);
			Assert.False(PauseManager.IsPaused());
			Assert.Equal(1f, Time.timeScale);
			Assert.False(pause.pannel.gameObject.activeSelf);
			Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		}
		finally
		{
			pause.gameObject.SetActive(false);
		}
	}

	[Fact]
	public void CanvasBlockerReportsLockingAndClicks()
	{
		Launch("MainMenu");
		var locks = new List<bool>();
		int clicks = 0;
		CanvasBlocker.Callback onLock = locks.Add;
		CanvasBlocker.ActionCallback onClick = () => clicks++;
		CanvasBlocker.OnCanvasLocked += onLock;
		CanvasBlocker.OnClick += onClick;
		try
		{
			var blocker = Ui("Blocker").AddComponent<CanvasBlocker>().gameObject;
			Host.Click(blocker);
			blocker.SetActive(false);
			Assert.Equal(new[] { true, false }, locks);
			Assert.Equal(1, clicks);
		}
		finally
		{
			CanvasBlocker.OnCanvasLocked -= onLock;
			CanvasBlocker.OnClick -= onClick;
		}
	}

	[Fact]
	public void EndlessRotationTurnsByItsSpeedEachFrame()
	{
		Launch("MainMenu");
		var spinner = new GameObject("Spinner").AddComponent<EndlessRotation>();
		spinner.speed = new Vector3(0, 0, 10);
		Host.Step();
		Host.Step();
		Host.Step();
		Assert.Equal(30f, spinner.transform.localEulerAngles.z, 3);
	}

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
	public void ButtonAndToggleBasesPassOnClicksAndCentreTheirPivot()
	{
		Launch("MainMenu");
		var rect = Ui("Button").GetComponent<RectTransform>();
		rect.pivot = Vector2.zero;
		rect.sizeDelta = new Vector2(100, 40);
		var counter = rect.gameObject.AddComponent<Counter>();
		Host.Click(counter.gameObject);
		Assert.Equal(1, counter.clicks);
		Assert.Equal(new Vector2(0.5f, 0.5f), rect.pivot);
		Assert.Equal(new Vector2(50, 20), rect.anchoredPosition);
		var toggle = Ui("Toggle").AddComponent<Switch>();
		Host.Click(toggle.gameObject);
		toggle.Set(false);
		Assert.Equal(new[] { true, false }, toggle.values);
	}
}
