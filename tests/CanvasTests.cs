/*
 * Checks CanvasConstructor, which builds UI in code, and Texture2DUtils' icon cache. The dialog
 * test builds a button, a toggle in a vertical group and a scroll view, clicks them, then switches
 * scene to show that the dialog survives the load and still answers clicks. The icon test saves a
 * texture, reads it back as a sprite, then spoils the file on disk.
 */
using System.Collections.Generic;
using System.IO;
using OBTAVEL;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static FrameworkWorld;

public class CanvasTests
{
	[Fact]
	public void BuiltDialogAnswersClicksAndOutlivesTheScene()
	{
		Launch("MainMenu");
		var dialog = new CanvasConstructor("Dialog");
		int clicks = 0;
		var states = new List<bool>();
		var button = CanvasConstructor.AddButton(dialog.baseTran, "OK", () => clicks++);
		// The callback receives the toggle's new state; the toggle starts on, so one click records
		// false.
		var toggle = CanvasConstructor.AddToggle(CanvasConstructor.AddVertical(dialog.baseTran), "Sound", true, (check, on) => states.Add(on));
		RectTransform view;
		var content = CanvasConstructor.AddRectView(dialog.baseTran, 300f, out view);
		Assert.Equal("OK", button.GetComponentInChildren<Text>().text);
		Assert.Same(content, view.GetComponent<ScrollRect>().content);
		Assert.Equal(300f, content.sizeDelta.y);
		Host.Click(button.gameObject);
		Host.Click(toggle.gameObject);
		Assert.Equal(1, clicks);
		Assert.Equal(new[] { false }, states);
		Assert.Equal(new Vector2(0.5f, 0f), toggle.transform.Find("Flag").GetComponent<RectTransform>().anchorMin);
		Click("ButtonLevels");
		Host.Run(1.5f);
		Assert.Equal("Map", Scene);
		Assert.True(dialog.baseObject.activeInHierarchy);
		Host.Click(button.gameObject);
		Assert.Equal(2, clicks);
	}

	[Fact]
	public void IconIsCachedAsPngLoadedBackAsASpriteAndDroppedWhenCorrupt()
	{
		Launch("MainMenu");
		var icon = new Texture2D(4, 2);
		Texture2DUtils.CacheLikeIconFor("app", icon);
		Sprite sprite;
		Assert.True(Texture2DUtils.TryLoadIconFor("app", out sprite));
		Assert.Equal(new Vector2(4, 2), sprite.rect.size);
		Assert.Equal(FilterMode.Trilinear, sprite.texture.filterMode);
		string path = ConstSettings.GetStorageIconPath("app");
		// Overwriting the cached file with text must make the next load fail and delete the file.
		File.WriteAllText(path, "not an image");
		Assert.False(Texture2DUtils.TryLoadIconFor("app", out sprite));
		Assert.False(File.Exists(path));
		// A name that was never cached gives false.
		Assert.False(Texture2DUtils.TryLoadIconFor("other", out sprite));
	}
}
