/*
 * Runs the level-selection map: it keeps a level label in step with the scroller, tracks which
 * level scene is selected and starts it. Scroller events take the scene from a MapLevelsGroup's
 * last unlocked entry, while MapItem selection takes it from the item's own name and difficulty,
 * and whichever came last wins. Play saves the chosen item to PlayerPrefs and loads the scene
 * after a delay. At Start, SetLevelNumber restores the last played level.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using OBTAVEL;
using OBTAVEL.SceneManagement;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Скрипт выбора и запуска уровней
/// </summary>
public class MapController : MonoBehaviour
{
    /// <summary>
    /// Static, so the value outlives this map scene; only Play sets it.
    /// </summary>
    public static int levelNumWePlayNow;
    public string currentSelectedLevel;
    public MapItem currentSelectedMapItem;

    [HideInInspector]
    public Text TextLevelNumber;
    List<MapItem> list_AllMapItems;
    List<MapLevelsGroup> list_AllMapLevelsGroup;
    void Awake()
    {
        Application.targetFrameRate = 60;

        // The scroller handlers write to TextLevelNumber without a check, so they need this object
        // to be present.
        if (GameObject.Find("TextLevelNumber"))
        {
            TextLevelNumber = GameObject.Find("TextLevelNumber").GetComponent<Text>();
        }

        list_AllMapItems = new List<MapItem>(FindObjectsOfType<MapItem>());
        list_AllMapLevelsGroup = new List<MapLevelsGroup>(FindObjectsOfType<MapLevelsGroup>());

        // Music is unmuted only while the FX group is unmuted; a muted FX group leaves music as it
        // is.
        if (!AudioController.GetGroup(StreamGroup.FX).IsMuted())
        {
            AudioController.GetGroup(StreamGroup.MUSIC).Mute(false, false);
        }
    }

    void OnEnable()
    {
        MapScroller.OnPrev += MapScroller_OnPrev;
        MapScroller.OnNext += MapScroller_OnNext;
        MapScroller.OnMapScrollerFocus += MapScroller_OnMapScrollerFocus;
        MapItem.OnSelectEvent += MapItem_OnSelectEvent;
        Swipe.OnSwipeClick += Swipe_OnSwipeClick;
    }

    void OnDisable()
    {
        MapScroller.OnPrev -= MapScroller_OnPrev;
        MapScroller.OnNext -= MapScroller_OnNext;
        MapScroller.OnMapScrollerFocus -= MapScroller_OnMapScrollerFocus;
        MapItem.OnSelectEvent -= MapItem_OnSelectEvent;
        Swipe.OnSwipeClick -= Swipe_OnSwipeClick;
    }

    void MapScroller_OnMapScrollerFocus(MapScrollItem _MapScrollItem)
    {
        TextLevelNumber.text = "Level " + _MapScrollItem.currentLevelNumber;

        if (_MapScrollItem.GetComponent<MapLevelsGroup>())
        {
            MapLevelsGroup _MapLevelsGroup = _MapScrollItem.GetComponent<MapLevelsGroup>();
            // With levelNumber 3 and a lastUnlocked that prints as Medium, this gives
            // "Level_3_Medium".
            currentSelectedLevel = "Level_" + _MapLevelsGroup.levelNumber + "_" + _MapLevelsGroup.lastUnlocked;
            currentSelectedMapItem = _MapLevelsGroup.lastUnlockedMapItem;
        }
    }

    public virtual void Swipe_OnSwipeClick()
    {
        // A zero-length 2D ray at the pointer's world position returns every 2D collider under
        // that point.
        Vector3 worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        RaycastHit2D[] Hits = Physics2D.RaycastAll(worldPoint, Vector2.zero);

        if (Hits != null)
        {
            // Any hit that carries a MapScrollItem calls Play, which loads whatever was last
            // selected, not the item that was hit.
            foreach (var hit in Hits)
            {
                Debug.Log("Message");
                if (hit.collider.GetComponent<MapScrollItem>())
                {
                    Play();
                }
            }
        }
    }

    void MapScroller_OnNext(MapScrollItem _MapScrollItem)
    {
        TextLevelNumber.text = "Level " + _MapScrollItem.currentLevelNumber;

        if (_MapScrollItem.GetComponent<MapLevelsGroup>())
        {
            MapLevelsGroup _MapLevelsGroup = _MapScrollItem.GetComponent<MapLevelsGroup>();
            currentSelectedLevel = "Level_" + _MapLevelsGroup.levelNumber + "_" + _MapLevelsGroup.lastUnlocked;
            currentSelectedMapItem = _MapLevelsGroup.lastUnlockedMapItem;
        }
    }

    void MapScroller_OnPrev(MapScrollItem _MapScrollItem)
    {
        TextLevelNumber.text = "Level " + _MapScrollItem.currentLevelNumber;

        if (_MapScrollItem.GetComponent<MapLevelsGroup>())
        {
            MapLevelsGroup _MapLevelsGroup = _MapScrollItem.GetComponent<MapLevelsGroup>();
            currentSelectedLevel = "Level_" + _MapLevelsGroup.levelNumber + "_" + _MapLevelsGroup.lastUnlocked;
            currentSelectedMapItem = _MapLevelsGroup.lastUnlockedMapItem;
        }
    }

    void MapItem_OnSelectEvent(MapItem _MapItem, MapLevelsGroup _currentMapLevelsGroup)
    {
        // The item's currentLevelName "Level_5" and Hard give "Level_5_Hard", the same form the
        // group handlers build.
        currentSelectedLevel = _MapItem.currentLevelName + "_" + _MapItem.currentHard;
        currentSelectedMapItem = _MapItem;
    }

    void Start()
    {
        if (GameObject.Find("ButtonShop"))
        {
            GameObject.Find("ButtonShop").GetComponent<Button>().onClick.AddListener(() => Shop());
        }

        if (GameObject.Find("ButtonPlay"))
        {
            GameObject.Find("ButtonPlay").GetComponent<Button>().onClick.AddListener(() => Play());
        }

        foreach (var _buttonPlay in FindObjectsOfType<MapButtonPlay>())
        {
            _buttonPlay.GetComponent<Button>().onClick.AddListener(() => Play());
        }


        // Runs after the buttons are wired; being virtual lets the infinity map replace how the
        // start position is restored.
        SetLevelNumber();
    }

    public virtual void SetLevelNumber()
    {
        // LastLevel is the 1-based number that Play saved, or 0 when nothing was saved, which
        // falls back to index 0.
        int lastLevelNumber = PlayerPrefs.GetInt("LastLevel");
        if (Rotor.instance)
        {
            // Same bounds as the MapScroller below, so both start on the same group.
            if (lastLevelNumber > 0 && lastLevelNumber <= Rotor.instance.list_MapLevelsGroup.Count)
            {
                // Converts to a 0-based index: a saved 3 starts on index 2, and a saved 7 with
                // only 5 groups starts on 0.
                Rotor.instance.SetStartParams(lastLevelNumber - 1);
            }
            else
            {
                Rotor.instance.SetStartParams(0);
            }
        }

        if (MapScroller.instance)
        {
            if ((lastLevelNumber > 0 && lastLevelNumber <= MapScroller.instance.list_MapItem.Count))
            {
                MapScroller.instance.SetStartLevel(lastLevelNumber - 1);
            }
            else
            {
                MapScroller.instance.SetStartLevel(0);
            }
        }
    }

    void Shop()
    {
        SceneLoader.SwitchToScene(Scenes.ShopTrains);
    }

    void Play()
    {
        // A missing selection or a locked item does nothing; the flag comes from MapItem's Awake
        // check or an ad unlock.
        if (currentSelectedMapItem && currentSelectedMapItem.isLevelUnlocked)
        {
            //Save last played level
            PlayerPrefs.SetInt("LastLevel", currentSelectedMapItem.currentLevelNumber);
            PlayerPrefs.SetString("LastLevelHard", currentSelectedMapItem.currentHard.ToString());

            levelNumWePlayNow = currentSelectedMapItem.currentLevelNumber;

            StartCoroutine(IePlayDelay());
        }
    }

    IEnumerator IePlayDelay()
    {
        // currentSelectedLevel is read only when the wait ends, so a selection change during the
        // 0.8 seconds changes which scene loads.
        yield return new WaitForSeconds(0.8f);
        SceneLoaderBase.SwitchToScene(currentSelectedLevel);
    }
}
