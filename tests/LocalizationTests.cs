/*
 * Checks LocalizationManager: texts follow the device language set on Host before launch, a
 * language without text falls back to English, and a language's own sounds come before common
 * ones.
 */
using OBTAVEL;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static FrameworkWorld;

public class LocalizationTests
{
	[Fact]
	public void ShopSaysNotEnoughStarsInTheDevicesLanguage()
	{
		Launch("MainMenu", () => Host.SystemLanguage = SystemLanguage.Russian);
		Click("ButtonShop");
		Host.Run(1.5f);
		Click("ButtonNext");
		Click("ButtonBuy");
		Assert.Equal("Недостаточно звёзд!", Find("TextNotEnoughMoney").GetComponent<Text>().text);
	}

	[Fact]
	public void DeviceLanguageWithoutTextFallsBackToTheMainOne()
	{
		Launch("Map", () => Host.SystemLanguage = SystemLanguage.French);
		Assert.Equal(Languages.Language.English, Languages.GetLanguage());
		Assert.Equal("Update", LocalizationManager.GetString("updateAccept"));
		// A missing key gives an empty string, or the default passed in.
		Assert.Equal("", LocalizationManager.GetString("missing"));
		Assert.Equal("default", LocalizationManager.GetString("missing", "default"));
	}

	[Fact]
	public void LanguageMissingFromTheTextFallsBackToTheMainOne()
	{
		Launch("Map", () => Host.SystemLanguage = SystemLanguage.Russian);
		// With Language.None, the next frame loads the English text.
		LocalizationManager.SetLanguage(Languages.Language.None);
		Host.Step();
		Assert.Equal(Languages.Language.English, LocalizationManager.loaded_text_lang);
		Assert.Equal("Update", LocalizationManager.GetString("updateAccept"));
	}

	[Fact]
	public void LanguageSoundComesBeforeTheCommonOneUntilTheLanguageChanges()
	{
		Launch("Map");
		AudioClip own = Resources.Load<AudioClip>("Sounds/n-1"), common = Resources.Load<AudioClip>("Sounds/n-2");
		own.name = common.name = "greeting";
		// The second argument marks the clip as the current language's own; it is returned before
		// the common one of the same name until the language changes.
		LocalizationManager.AddSound(common, false);
		LocalizationManager.AddSound(own, true);
		Assert.Same(own, LocalizationManager.GetSound("greeting"));
		LocalizationManager.SetLanguage(Languages.Language.Russian);
		Assert.Same(common, LocalizationManager.GetSound("greeting"));
		// A name with no sound gives null.
		Assert.Null(LocalizationManager.GetSound("farewell"));
	}
}
