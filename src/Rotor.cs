/*
 * Turns a dial to point at a difficulty and keeps one level group active in step with the map
 * scroller. Scroller next and prev events shift currentCounter by one, switching buttons and color
 * off on the old group and on for the new one, while selecting a map item only re-aims the dial.
 * Each change sets targetRotAngle, which Update eases toward. The counter is never bounds-checked
 * here, so it stays valid only while it moves in step with MapScroller's own counter.
 */
using System.Collections.Generic;
using UnityEngine;

public class Rotor : MonoBehaviour
{
    public float targetRotAngle;

    public int currentCounter;

    public static Rotor instance;

    /// <summary>
    /// Filled in Awake in hierarchy order; group i has to match scroller card i, since both sides
    /// simply step their counters.
    /// </summary>
    public List<MapLevelsGroup> list_MapLevelsGroup = new List<MapLevelsGroup>();

    void Awake()
    {
        instance = this;

        list_MapLevelsGroup.AddRange(GetComponentsInChildren<MapLevelsGroup>());

        foreach (MapLevelsGroup item in list_MapLevelsGroup)
        {
            StaticParams.SetColor(item.gameObject);
            item.ButtonsInteractable(false);
        }
    }

    /// <summary>
    /// MapScroller raises OnNext with no null check, so if Rotor is its only subscriber, Next
    /// throws while Rotor is disabled.
    /// </summary>
    private void OnEnable()
    {
        MapScroller.OnNext += MapScroller_OnNext;
        MapScroller.OnPrev += MapScroller_OnPrev;
        MapItem.OnSelectEvent += MapItem_OnSelectEvent;
    }

    /// <summary>
    /// Only the dial moves; the active group and counter stay as they are.
    /// </summary>
    void MapItem_OnSelectEvent(MapItem MapItem, MapLevelsGroup _MapLevelsGroup)
    {
        targetRotAngle = GetAngle(MapItem.currentHard);
    }

    void OnDisable()
    {
        MapScroller.OnNext -= MapScroller_OnNext;
        MapScroller.OnPrev -= MapScroller_OnPrev;
        MapItem.OnSelectEvent -= MapItem_OnSelectEvent;
    }

    /// <summary>
    /// The passed item is ignored; the decrement relies on MapScroller having already refused to go
    /// below 0.
    /// </summary>
    void MapScroller_OnPrev(MapScrollItem _MapScrollItem)
    {
        list_MapLevelsGroup[currentCounter].LerpColor(0);


        list_MapLevelsGroup[currentCounter].ButtonsInteractable(false);


        currentCounter--;


        list_MapLevelsGroup[currentCounter].ButtonsInteractable(true);
        list_MapLevelsGroup[currentCounter].LerpColor(1);


        targetRotAngle = GetAngle();
        // Raised without a null check, so OnRotorLevelFocus needs a subscriber or this throws.
        OnRotorLevelFocus(list_MapLevelsGroup[currentCounter], list_MapLevelsGroup[currentCounter].levelNumber, list_MapLevelsGroup[currentCounter].lastUnlocked);
    }

    void MapScroller_OnNext(MapScrollItem _MapScrollItem)
    {
        list_MapLevelsGroup[currentCounter].LerpColor(0);


        list_MapLevelsGroup[currentCounter].ButtonsInteractable(false);


        currentCounter++;


        list_MapLevelsGroup[currentCounter].ButtonsInteractable(true);
        list_MapLevelsGroup[currentCounter].LerpColor(1);


        targetRotAngle = GetAngle();
        OnRotorLevelFocus(list_MapLevelsGroup[currentCounter], list_MapLevelsGroup[currentCounter].levelNumber, list_MapLevelsGroup[currentCounter].lastUnlocked);
    }

    /// <summary>
    /// Angles step by 120 degrees: Easy and any other value 210, Medium 330, Hard 90.
    /// </summary>
    float GetAngle(MapItem.Difficulty _hardLevel)
    {
        switch (_hardLevel)
        {
            case MapItem.Difficulty.Easy:
                return 210;
            case MapItem.Difficulty.Medium:
                return 330;
            case MapItem.Difficulty.Hard:
                return 90;
            default:
                return 210;
        }
    }
    /// <summary>
    /// Same table, keyed by the current group's lastUnlocked.
    /// </summary>
    float GetAngle()
    {
        switch (list_MapLevelsGroup[currentCounter].lastUnlocked)
        {
            case MapItem.Difficulty.Easy:
                return 210;
            case MapItem.Difficulty.Medium:
                return 330;
            case MapItem.Difficulty.Hard:
                return 90;
            default:
                return 210;
        }
    }

    void Start()
    {
    }

    /// <summary>
    /// StartLevel is used as a list index and also compared against each group's levelNumber.
    /// </summary>
    public void SetStartParams(int StartLevel)
    {
        currentCounter = StartLevel;
        for (int i = 0; i < list_MapLevelsGroup.Count; i++)
        {
            if (list_MapLevelsGroup[i].levelNumber != StartLevel)
            {
                StaticParams.SetColor(list_MapLevelsGroup[i].gameObject);
            }
        }
        list_MapLevelsGroup[currentCounter].LerpColor(255);

        list_MapLevelsGroup[currentCounter].ButtonsInteractable(true);

        targetRotAngle = GetAngle();
        OnRotorLevelFocus(list_MapLevelsGroup[currentCounter], list_MapLevelsGroup[currentCounter].levelNumber, list_MapLevelsGroup[currentCounter].lastUnlocked);

    }

    void Update()
    {
        // At 60 fps about 5% of the remaining rotation closes each frame, the same easing as
        // MapScroller's cards.
        transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(0, 0, targetRotAngle), Time.deltaTime * 3);
    }

    public delegate void RotorLevelFocus(MapLevelsGroup _MapLevelsGroup, int _levelNumber, MapItem.Difficulty currentHard);
    public static event RotorLevelFocus OnRotorLevelFocus;
}
