/*
 * Runs the train shop from a seeded star count: buying subtracts the price and unlocks the train,
 * paging shows the next train's price, free stars come from an ad, and a level launched afterwards
 * offers only owned trains. The theory checks the affordability cutoff and the not-enough-money
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static FrameworkWorld;

public class ShopTests
{
	[Fact]
	public void ShopSellsTrainsForStarsAndGivesStarsForAnAd()
	{
		Launch("ShopTrains", () => PlayerPrefs.SetInt("starsCount", 20));
		Assert.Equal("20", Text("TextStars"));
		// Cartoon costs 15, so 20 stars leave 5 after the purchase.
		Assert.Equal("15", Text("TextPrice"));
		Click("ButtonBuy");
		Assert.Equal(5, PlayerPrefs.GetInt("starsCount"));
		Assert.Equal(1, PlayerPrefs.GetInt("Train_Cartoon"));
		// An owned train shows an empty price and loses its buy button.
		Assert.Equal("", Text("TextPrice"));
		Assert.Null(Find("ButtonBuy"));
		Host.Run(1.5f);
		Assert.Equal("5", Text("TextStars"));

		Click("ButtonNext");
		Assert.Equal("60", Text("TextPrice"));
		Host.Run(2);
		Assert.Equal(0, Find("Train_Electro").transform.position.x, 0);
		Assert.Equal(20, Find("Train_Cartoon").transform.position.x, 0);
		// The ad reward adds 10 stars, taking 5 to 15.
		Click("ButtonFreeStars");
		Host.Run(1.5f);
		Assert.Equal(15, PlayerPrefs.GetInt("starsCount"));
		Assert.Equal("15", Text("TextStars"));
		Click("ButtonPrev");
		Assert.Equal("", Text("TextPrice"));

		// A fixed seed makes the level's train choice repeatable; the bought Cartoon must be there
		// and the unbought Electro not.
		UnityEngine.Random.InitState(1);
		Relaunch("Level_1_Easy");
		Assert.Contains(GameController.instance.list_Trains, t => t.name == "Train_Cartoon");
		Assert.DoesNotContain(GameController.instance.list_Trains, t => t.name == "Train_Electro");
	}

	// Electro costs 60 stars.
	[Theory]
	[InlineData(60, true)]
	[InlineData(59, false)]
	public void BuyingNeedsEnoughStars(int stars, bool bought)
	{
		Launch("ShopTrains", () => PlayerPrefs.SetInt("starsCount", stars));
		Click("ButtonNext");
		Assert.Equal(bought ? Color.white : Color.grey, Find("ButtonBuy").GetComponent<Image>().color);
		Click("ButtonBuy");
		Assert.Equal(bought, PlayerPrefs.GetInt("Train_Electro") == 1);
		// Exactly 60 stars are spent to 0; with 59 nothing changes and the panel opens instead.
		Assert.Equal(bought ? 0 : stars, PlayerPrefs.GetInt("starsCount"));
		Assert.Equal(!bought, Find("PanelNoMoneyObj") != null);
		if (bought)
			return;
		Assert.False(string.IsNullOrEmpty(Text("TextNotEnoughMoney")));
		Click("ButtonOK");
		Assert.Null(Find("PanelNoMoneyObj"));
	}

	static string Text(string path)
	{
		return Find(path).GetComponent<Text>().text;
	}
}
