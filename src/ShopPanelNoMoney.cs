/*
 * Shows the not-enough-stars popup with localized text. ShowPanel activates the object before
 * asking UIPanelAlign to show it, and ButtonOK hides it through UIPanelAlign before deactivating
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPanelNoMoney : MonoBehaviour
{
	public static ShopPanelNoMoney instance;

	UIPanelAlign uIPanelAlign;

	GameObject PanelNoMoneyObj;

	private void Awake()
	{
		instance = this;
        // Takes the first UIPanelAlign on this object or its children; ShowPanel and ButtonOK both
        // need one.
        uIPanelAlign = GetComponentInChildren<UIPanelAlign>();

        foreach (var item in GetComponentsInChildren<Transform>(true))
		{
			if (item.name == "ButtonOK")
				item.GetComponent<Button>().onClick.AddListener(() => ButtonOK());
			else if (item.name == "PanelNoMoneyObj")
				PanelNoMoneyObj = item.gameObject;
            else if (item.name == "TextNotEnoughMoney")
                item.GetComponent<Text>().text = OBTAVEL.LocalizationManager.GetString("noMoney");
        }
	}


	void ButtonOK()
	{
		uIPanelAlign.HidePanel();
		PanelNoMoneyObj.gameObject.SetActive(false);
	}

	public void ShowPanel()
	{
		PanelNoMoneyObj.SetActive(true);
		uIPanelAlign.ShowPanel();
	}
}
