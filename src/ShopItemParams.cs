/*
 * Holds a shop item's data. Its unlock state is stored in PlayerPrefs under this GameObject's
 * name, and any nonzero value means unlocked.
 */
using UnityEngine;

public class ShopItemParams : MonoBehaviour
{
	public int price;

	[Tooltip("Для скролла")]
	public Transform currentTargetPos;

	public bool isUnlockedByDefault;

	[Range(0,1)]
	public float probability;


	public bool IsItemUnlocked()
	{
		if (PlayerPrefs.GetInt(name) == 0)
			return false;

		return true;
	}

	public void BuySaveMe()
	{
		PlayerPrefs.SetInt(name, 1);
	}
}
