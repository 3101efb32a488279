/*
 * Opens the purchase panel for a level difficulty: it stores the callback the base class runs
 * after the rewarded ad and shows the difficulty's enum name, such as Medium.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapPurchaseController : PurchaseController
{
    public Text Difficulty;     

    public void OpenAwardLevel(System.Action action, MapItem.Difficulty difficulty)
    {
        Action = action;
        Difficulty.text = difficulty.ToString();
        ShowPanel();
    }
}
