/*
 * Runs the train shop. It takes the three carousel poses from the direct children of the
 * TrainPoses object and, once the items exist, calls HideExtraStar on each item's TrainController.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShopTrains : ShopController
{
	public override void InitMovePoses()
	{
		foreach (Transform item in GameObject.Find("TrainPoses").transform)
		{
			if (item.name == "trBefore")
			{
                trBefore = item;
			}
			else if (item.name == "trCenter")
			{
                trCenter = item;
			}
			else if (item.name == "trAfter")
			{
                trAfter = item;
			}
		}
	}

	public override void InitSpecialParams()
	{
		foreach (var item in list_Items)
		{
            // Every shop item must carry a TrainController component.
            item.GetComponent<TrainController>().HideExtraStar();
        }
	}
}
