/*
 * Shows the level's star rating and its three timer bars. Awake maps each PanelTimerItem to a
 * field by its PanelType and finds the star images by name. SetStars swaps the star sprites.
 * SetScale resizes the bar for the current star count and fades out the bar of the next higher
 * count. On every GameController.OnRestart while this component is enabled, the items in
 * list_PanelTimerItem are reset.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelTimer : MonoBehaviour
{
	public static PanelTimer instance;

	public Sprite spriteStarUnlocked;
	public Sprite spriteStarLocked;

	Image star3, star2, star1;

	PanelTimerItem PanelTimerItem3, PanelTimerItem2, PanelTimerItem1;

	List<PanelTimerItem> list_PanelTimerItem;


	private void Awake()
	{
		// Without includeInactive, only items that are active at Awake enter the reset list, while
		// the loop below maps inactive ones too.
		list_PanelTimerItem = new List<PanelTimerItem>(GetComponentsInChildren<PanelTimerItem>());
		foreach (var item in GetComponentsInChildren<PanelTimerItem>(true))
		{
			if (item.currentPanelType == PanelTimerItem.PanelType.one)
				PanelTimerItem1 = item;
			else if (item.currentPanelType == PanelTimerItem.PanelType.two)
				PanelTimerItem2 = item;
			else if (item.currentPanelType == PanelTimerItem.PanelType.three)
				PanelTimerItem3 = item;
		}
		instance = this;

		// Star images are likewise searched for only among active children.
		foreach (var item in GetComponentsInChildren<Transform>())
		{
			if (item.name == "Star (1)")
				star1 = item.GetComponent<Image>();
			else if (item.name == "Star (2)")
				star2 = item.GetComponent<Image>();
			else if (item.name == "Star (3)")
				star3 = item.GetComponent<Image>();
		}
	}

	private void OnEnable()
	{
		GameController.OnRestart += GameController_OnRestart;
	}

	private void OnDisable()
	{
		GameController.OnRestart -= GameController_OnRestart;
	}

	void GameController_OnRestart()
	{
        foreach (var item in list_PanelTimerItem)
        {
			item.NullMe();
        }
	}

	public void SetStars(int _starsCount)
	{
		// Values outside 1 to 3 only log a message.
		switch (_starsCount)
		{
			case 3:
				star1.sprite = spriteStarUnlocked;
				star2.sprite = spriteStarUnlocked;
				star3.sprite = spriteStarUnlocked;
				break;

			case 2:
				star1.sprite = spriteStarUnlocked;
				star2.sprite = spriteStarUnlocked;
				star3.sprite = spriteStarLocked;
				break;

			case 1:
				star1.sprite = spriteStarUnlocked;
				star2.sprite = spriteStarLocked;
				star3.sprite = spriteStarLocked;
				break;

			default:
				Debug.Log("НЕ ПРАВИЛЬНО ЗАДАНЫ ЗВЁЗДЫ");
				break;
		}
	}

	public void SetScale(int _stars, float _scale)
	{
		switch (_stars)
		{
			case 3:
				PanelTimerItem3.SetScale(_scale);
				break;
			case 2:
				PanelTimerItem2.SetScale(_scale);
				// With two stars left, the third-star bar is faded out; DisableMe does this only
				// once until the item is reset.
				PanelTimerItem3.DisableMe();
				break;
			case 1:
				PanelTimerItem1.SetScale(_scale);
				PanelTimerItem2.DisableMe();
				break;

			// Any other count changes nothing, and PanelTimerItem1 is never faded here.
			default:
				break;
		}
	}
}
