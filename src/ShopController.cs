/*
 * Acts as the base shop carousel. Awake runs InitMovePoses, InitShop, InitButtons and
 * InitSpecialParams in that order. Subclasses must therefore supply the three pose transforms
 * before items are placed, and they see the filled item list in InitSpecialParams. Every frame,
 * items slide between trBefore, trCenter and trAfter. The buttons step the selection with
 * wraparound and buy items with the starsCount stored in PlayerPrefs, while ResreshTexts keeps the
 * price and the buy button in step with the selected item.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using OBTAVEL;

public class ShopController : MonoBehaviour
{
	public StarsPurchaseController PurchaseController;

	public string srcFolder;

	public List<GameObject> list_SrcItems = new List<GameObject>();
	public List<ShopItemParams> list_Items = new List<ShopItemParams>();


	public Transform trBefore;
	public Transform trCenter;
	public Transform trAfter;

	public int currentSelectorCounter;

	public Text TextStars;
	public Text TextPrice;

	Button ButtonPrev, ButtonNext, ButtonBuy, ButtonMenu;

	public virtual void Awake()
	{
		InitMovePoses();
		InitShop();
		InitButtons();
		InitSpecialParams();
	}

    private void Start()
    {
        TextStars.text = PlayerPrefs.GetInt("starsCount").ToString();

		PurchaseController.OnUpdatedCountOfStars += ResreshTexts;
    }
    private void OnDestroy()
    {
		PurchaseController.OnUpdatedCountOfStars -= ResreshTexts;
    }

    public virtual void InitShop()
	{
		// srcFolder is a Resources path, and every prefab in it needs a ShopItemParams component.
		list_SrcItems = new List<GameObject>(Resources.LoadAll<GameObject>(srcFolder));
		foreach (var item in list_SrcItems)
		{
			if (item.GetComponent<ShopItemParams>().isUnlockedByDefault == false)
			{
				// Only items that are not unlocked by default are listed; each is placed far away
				// until it is given a target.
				var tempGO = Instantiate(item, new Vector3(-10000, 0, -10000), Quaternion.identity);
				list_Items.Add(tempGO.GetComponent<ShopItemParams>());
				tempGO.transform.localRotation = Quaternion.Euler(new Vector3(0, -90, 0 ));
				// Keeps the prefab's name without the clone suffix, because ShopItemParams uses
				// the name as its PlayerPrefs key.
				tempGO.name = item.name;
			}
		}

		// At least one item must be listed; the first item starts at trBefore and slides to the
		// centre.
		list_Items[0].transform.position = trBefore.position;
		list_Items[0].currentTargetPos = trCenter;
	}

	public virtual void InitMovePoses()
	{
        Debug.Log("Не переопределен");
    }

	public virtual void InitButtons()
	{
		if (GameObject.Find("ButtonPrev"))
			(ButtonPrev = GameObject.Find("ButtonPrev").GetComponent<Button>()).onClick.AddListener(() => { OnButtonPrev(); });
		if (GameObject.Find("ButtonNext"))
			(ButtonNext = GameObject.Find("ButtonNext").GetComponent<Button>()).onClick.AddListener(() => { OnButtonNext(); });
		if (GameObject.Find("ButtonBuy"))
			(ButtonBuy = GameObject.Find("ButtonBuy").GetComponent<Button>()).onClick.AddListener(() => { OnButtonBuy(); });
		if (GameObject.Find("ButtonMenu"))
			(ButtonMenu = GameObject.Find("ButtonMenu").GetComponent<Button>()).onClick.AddListener(() => { OnButtonMenu(); });
		// ButtonBuy must have been found by this point, because ResreshTexts uses it.
		ResreshTexts();
	}

	public virtual void InitSpecialParams()
	{
		Debug.Log("Не переопределен");
	}

	void Update ()
	{
		UpdateMove();
		UpdateText();
	}

	public virtual void UpdateMove()
	{
		foreach (var item in list_Items)
		{
			if (item.currentTargetPos)
				item.transform.position = Vector3.Lerp(item.transform.position, item.currentTargetPos.position, Time.deltaTime * 3);
        }
    }

	void UpdateText()
	{
		
	}


	public virtual void OnButtonPrev()
	{
		list_Items[currentSelectorCounter].currentTargetPos = trBefore;

		currentSelectorCounter--;
		// Wraps to the last item: with 4 items, index 0 becomes 3.
		if (currentSelectorCounter < 0)
			currentSelectorCounter = list_Items.Count - 1;

		list_Items[currentSelectorCounter].transform.position = trAfter.position;
		list_Items[currentSelectorCounter].currentTargetPos = trCenter;

		ResreshTexts();
	}

	public virtual void OnButtonNext()
	{
		list_Items[currentSelectorCounter].currentTargetPos = trAfter;

		currentSelectorCounter++;
		// With 4 items, index 3 wraps to 0. The new item enters from trBefore while the old one
		// leaves toward trAfter.
		if (currentSelectorCounter > list_Items.Count -1)
			currentSelectorCounter = 0;

		list_Items[currentSelectorCounter].transform.position = trBefore.position;
		list_Items[currentSelectorCounter].currentTargetPos = trCenter;

        ResreshTexts();
    }

	public virtual void OnButtonBuy()
	{
		int starsCount = PlayerPrefs.GetInt("starsCount");

		if (list_Items[currentSelectorCounter].price <= starsCount)
		{
			starsCount -= list_Items[currentSelectorCounter].price;
			PlayerPrefs.SetInt("starsCount", starsCount);
			list_Items[currentSelectorCounter].BuySaveMe();

            ResreshTexts();

            // TextStars still shows the old total here, so the tween counts down from it: with 50
            // stars and a price of 30, the text animates from 50 to 20 over one second.
            int currentValue = int.Parse(TextStars.text);
			AudioController.PlaySound("coins_spend");
			
			DOTween.To(() => currentValue, (value) => 
			{
				currentValue = value;
                TextStars.text = currentValue.ToString();
			}, starsCount, 1);
        }
        else
            ShopPanelNoMoney.instance.ShowPanel();
	}

    void ResreshTexts()
    {
        if (list_Items[currentSelectorCounter].IsItemUnlocked())
		{
			TextPrice.text = string.Empty;
			ButtonBuy.gameObject.SetActive(false);
		}
		else
		{
			TextPrice.text = list_Items[currentSelectorCounter].price.ToString();
			ButtonBuy.gameObject.SetActive(true);
            // Grey marks an item that the stored stars cannot cover; OnButtonBuy makes the same
            // check.
            if (list_Items[currentSelectorCounter].price > PlayerPrefs.GetInt("starsCount"))
                ButtonBuy.gameObject.SetColor(Color.grey);
            else
                ButtonBuy.gameObject.SetColor(Color.white);
        }
    }

    void OnButtonMenu()
    {
        SceneLoader.SwitchToScene(Scenes.MainMenu);
    }
}
