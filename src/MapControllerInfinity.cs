/*
 * Infinity-map variant of the map controller. The saved level only positions the scroller and sets
 * the label, and a click on a scroll item asks that item to select its own level instead of
 * calling Play. MapScroller.instance and TextLevelNumber are both used without a check.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using OBTAVEL;
using OBTAVEL.SceneManagement;

/// <summary>
/// Скрипт выбора и запуска уровней
/// </summary>
public class MapControllerInfinity : MapController
{
    public override void SetLevelNumber()
    {
        int lastLevelNumber = PlayerPrefs.GetInt("LastLevel");
        // Out of range falls back to the first item.
        if (lastLevelNumber > 0 && lastLevelNumber <= MapScroller.instance.list_MapItem.Count)
        {
            MapScroller.instance.SetStartLevel(lastLevelNumber - 1);
        }
        else
        {
            MapScroller.instance.SetStartLevel(0);
        }

        // With nothing saved the label reads "Level 1", which matches the index-0 fallback; an
        // out-of-range saved number is shown as it is.
        if (lastLevelNumber == 0)
        {
            lastLevelNumber = 1;
        }
        TextLevelNumber.text = "Level " + lastLevelNumber;
    }

    public override void Swipe_OnSwipeClick()
    {
        Vector3 worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        RaycastHit2D[] Hits = Physics2D.RaycastAll(worldPoint, Vector2.zero);

        if (Hits != null)
        {
            foreach (var hit in Hits)
            {
                Debug.Log("Message");
                if (hit.collider.GetComponent<MapScrollItem>())
                {
                    hit.collider.GetComponent<MapScrollItem>().ButtonSelectLevel();
                }
            }
        }
    }
}
