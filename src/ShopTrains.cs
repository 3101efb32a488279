using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Train shop; takes its carousel positions from the children of the "TrainPoses" object.
/// </summary>
public class ShopTrains : ShopController
{
	public override void InitMovePoses()
	{
		// Only direct children are scanned, and a missing name leaves that transform null.
		foreach (var item in GameObject.Find("TrainPoses").transform)
		{
			if (((Transform)item).name == "trBefore")
			{
                trBefore = item as Transform;
			}
			else if (((Transform)item).name == "trCenter")
			{
                trCenter = item as Transform;
			}
			else if (((Transform)item).name == "trAfter")
			{
                trAfter = item as Transform;
			}
		}
	}

	public override void InitSpecialParams()
	{
		// Every shop item needs a TrainController component, or this loop throws.
		foreach (var item in list_Items)
		{
            item.GetComponent<TrainController>().HideExtraStar();
        }
	}
}
