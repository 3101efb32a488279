/*
 * Drives one level group on the map: it takes its level number from its object name, labels
 * itself, links its child difficulty items back to it and colors its play button after the
 * difficulty it shows. At Awake it picks that difficulty from a saved last selection, or else from
 * the hardest unlocked item; after that, the static MapItem selection event updates and saves it.
 * It also fades its color through a single running coroutine and toggles all of its child buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapLevelsGroup : MonoBehaviour
{
    public int levelNumber;

    public MapItem.Difficulty lastUnlocked;
    public bool isHaveUnlockedLevel;
    public MapItem lastUnlockedMapItem;

    private MapButtonPlay mapButtonPlay;

    private IEnumerator ieColor;

    public float targetColorLerp;

    private List<MapItem> list_CurrentMapItem = new List<MapItem>();

    void Awake()
    {
        // The object name must contain the level number, which builds the label text and every
        // PlayerPrefs key used here.
        levelNumber = StaticParams.GetNumberFromName(name);

        foreach (Transform item in GetComponentsInChildren<Transform>())
        {
            if (item.name == "TextLevelNumber")
            {
                item.GetComponent<Text>().text = "Level " + levelNumber;
            }
            else if (item.name == "ButtonPlay")
            {
                // CheckLastUnlocked and the selection handler both use this, so a child named
                // ButtonPlay carrying a MapButtonPlay is required.
                mapButtonPlay = item.GetComponent<MapButtonPlay>();
            }
        }

        list_CurrentMapItem.AddRange(GetComponentsInChildren<MapItem>());

        foreach (MapItem item in list_CurrentMapItem)
        {
            // Back-reference that each MapItem uses to reach this group.
            item.currentMapLevelsGroup = this;
        }

        CheckLastUnlocked();
    }

    private void OnEnable()
    {
        // OnSelectEvent is static, so every enabled group hears every selection; unsubscribing in
        // OnDisable stops disabled groups from reacting.
        MapItem.OnSelectEvent += MapItem_OnSelectEvent;
    }




    private void OnDisable()
    {
        MapItem.OnSelectEvent -= MapItem_OnSelectEvent;
    }

    void MapItem_OnSelectEvent(MapItem _MapItem, MapLevelsGroup _currentMapLevelsGroup)
    {
        // Only selections for this group's level are taken, matched by name; for example, level 3
        // accepts items whose currentLevelName is Level_3.
        if (_MapItem.currentLevelName == "Level_" + levelNumber)
        {
            SaveLastSelectedLevel(_MapItem.currentHard);
            lastUnlocked = _MapItem.currentHard;
            lastUnlockedMapItem = _MapItem;
            mapButtonPlay.SetColor(_MapItem);
        }

    }

    void SaveLastSelectedLevel(MapItem.Difficulty currentHard)
    {
        switch (currentHard)
        {
            case MapItem.Difficulty.Easy:
                // The key is the level name plus lastSelect, such as Level_3lastSelect, and holds
                // 1, 2 or 3 for Easy, Medium or Hard; CheckLastUnlocked reads these codes back.
                PlayerPrefs.SetInt("Level_" + levelNumber + "lastSelect", 1);
                break;
            case MapItem.Difficulty.Medium:
                PlayerPrefs.SetInt("Level_" + levelNumber + "lastSelect", 2);
                break;
            case MapItem.Difficulty.Hard:
                PlayerPrefs.SetInt("Level_" + levelNumber + "lastSelect", 3);
                break;
            default:
                break;
        }
    }



    void Start()
    {
    }

    void CheckLastUnlocked()
    {
        // With no saved selection, three passes run in the order Easy, Medium, Hard, so the
        // hardest unlocked difficulty wins. For example, unlocked Easy and Medium with a locked
        // Hard gives Medium. Within one difficulty, the last matching item in child order wins.
        if (!PlayerPrefs.HasKey("Level_" + levelNumber + "lastSelect"))
        {
            foreach (MapItem item in list_CurrentMapItem)
            {
                if (item.currentHard == MapItem.Difficulty.Easy && item.isLevelUnlocked)
                {
                    isHaveUnlockedLevel = true;
                    lastUnlocked = MapItem.Difficulty.Easy;
                    lastUnlockedMapItem = item;
                }
            }
            foreach (MapItem item in list_CurrentMapItem)
            {
                if (item.currentHard == MapItem.Difficulty.Medium && item.isLevelUnlocked)
                {
                    isHaveUnlockedLevel = true;
                    lastUnlocked = MapItem.Difficulty.Medium;
                    lastUnlockedMapItem = item;
                }
            }
            foreach (MapItem item in list_CurrentMapItem)
            {
                if (item.currentHard == MapItem.Difficulty.Hard && item.isLevelUnlocked)
                {
                    isHaveUnlockedLevel = true;
                    lastUnlocked = MapItem.Difficulty.Hard;
                    lastUnlockedMapItem = item;
                }
            }
        }
        else
        {
            // A saved code sets the difficulty without checking that it is unlocked, and any value
            // other than 1 to 3 leaves lastUnlocked as it was.
            if (PlayerPrefs.GetInt("Level_" + levelNumber + "lastSelect") == 1)
            {
                isHaveUnlockedLevel = true;
                lastUnlocked = MapItem.Difficulty.Easy;
            }
            else if (PlayerPrefs.GetInt("Level_" + levelNumber + "lastSelect") == 2)
            {
                isHaveUnlockedLevel = true;
                lastUnlocked = MapItem.Difficulty.Medium;
            }
            else if (PlayerPrefs.GetInt("Level_" + levelNumber + "lastSelect") == 3)
            {
                isHaveUnlockedLevel = true;
                lastUnlocked = MapItem.Difficulty.Hard;
            }

            // The last item in child order with the chosen difficulty becomes the one shown.
            foreach (MapItem item in list_CurrentMapItem)
            {
                if (item.currentHard == lastUnlocked)
                {
                    lastUnlockedMapItem = item;
                }
            }
        }

        // With nothing unlocked and nothing saved there is no item, and the play button keeps its
        // color.
        if (lastUnlockedMapItem)
        {
            mapButtonPlay.SetColor(lastUnlockedMapItem);

        }
    }

    public void LerpColor(float _colTarget)
    {
        targetColorLerp = _colTarget;

        if (_colTarget == 0)
        {
        }
        // Stopping the previous fade first keeps a single color coroutine running, so an earlier
        // fade cannot finish after a newer one.
        if (ieColor != null)
        {
            StopCoroutine(ieColor);
        }
        ieColor = StaticParams.LerpColorUI(gameObject, _colTarget);
        StartCoroutine(ieColor);

    }
    public void ButtonsInteractable(bool _isInter)
    {
        // Only active child buttons are returned. Each needs an Image on the same object, whose
        // raycastTarget switches together with interactable.
        foreach (Button btn in GetComponentsInChildren<Button>())
        {

            btn.interactable = _isInter;
            btn.GetComponent<Image>().raycastTarget = _isInter;
        }
    }
}
