/*
 * Represents one level-and-difficulty button on the map. At Awake it takes its level number from
 * its parent's name, collects star animators, shows saved stars and decides from PlayerPrefs star
 * counts whether it is unlocked. Selecting an unlocked item plays a voice line, raises the static
 * OnSelectEvent, which MapController and the other items of the same group handle, and moves the
 * selection arrow. Selecting a locked item asks MapPurchaseController for an ad unlock, which
 * stores -1 as the star count.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using UnityEngine;
using UnityEngine.UI;
using OBTAVEL;
using System.Linq;

public class MapItem : MonoBehaviour
{
    public string currentLevelName;
    public int currentLevelNumber;
    public Difficulty currentHard;
    public bool isLevelUnlocked;
    public MapLevelsGroup currentMapLevelsGroup;

    public Color colorSelected;
    public Color colorDefault;
    public Sprite spriteStarUnl;
    public Image SelectedArrow;

    List<Animator> list_stars = new List<Animator>();
    GameObject goLocker;

    public enum Difficulty 
    { 
        Easy, 
        Medium, 
        Hard 
    }
    public delegate void SelectLevelEvent(MapItem MapItem, MapLevelsGroup _currentMapLevelsGroup);
    public static event SelectLevelEvent OnSelectEvent;

    private static bool isSelectDone;

    void Awake()
    {
        // Replaces any inspector value with the Image's current colour, forced to full opacity;
        // SetDefaultColor restores this.
        colorDefault = new Color(GetComponent<Image>().color.r, GetComponent<Image>().color.g, GetComponent<Image>().color.b, 1f);

        isSelectDone = false;

        foreach (var tra in GetComponentsInChildren<Transform>())
        {
            if (tra.name.Contains("Star"))
            {
                list_stars.Add(tra.GetComponent<Animator>());
            }
            else if (tra.name == "LockerObj")
            {
                goLocker = tra.gameObject;
            }
        }

        // Orders the item's own stars by the number in brackets, so "Star (2)" follows "Star (1)";
        // a name with no '(' parses as 0 and sorts first.
        list_stars.Sort((us1, us2) => GetNumber(us1.name).CompareTo(GetNumber(us2.name)));

        if (GetComponent<Button>())
        {
            GetComponent<Button>().onClick.AddListener(() => Select());
        }

        //==============================================================================
        //set level name + number
        string nam = transform.parent.name.Substring(transform.parent.name.IndexOf("(") + 1);
        // A parent named "Group (12)" gives "12)" and then "12"; a parent name without '(' keeps
        // the whole name, the parse fails and currentLevelNumber becomes 0.
        nam = nam.Replace(")", string.Empty);

        int.TryParse(nam, out currentLevelNumber);

        // Stars under a sibling named "St_" plus the difficulty, e.g. "St_Hard", are appended
        // after the sort, so they keep hierarchy order behind the item's own stars.
        foreach (Transform item_stars in transform.parent.GetComponentsInChildren<Transform>(true))
        {
            if (item_stars.name == "St_" + currentHard)
            {
                foreach (var tr_Star in item_stars.GetComponentsInChildren<Transform>(true))
                {
                    if (tr_Star.name.Contains("Star"))
                    {
                        list_stars.Add(tr_Star.GetComponent<Animator>());
                    }
                }
            }
        }

        // Built from the raw bracket text, so a parent "(012)" yields "Level_012" while
        // currentLevelNumber is 12; PlayerPrefs keys use this text.
        currentLevelName = "Level_" + nam;

        foreach (var tex in GetComponentsInChildren<Text>())
        {
            if (tex.name == "TextLevel")
            {
                tex.text = "Level " + currentLevelNumber;
            }
            else if (tex.name == "TextHard")
            {
                tex.text = currentHard.ToString();
            }

        }

        // Both calls need currentLevelNumber and currentLevelName, so they must stay after the
        // name parsing above.
        LoadStars();
        CheckLevelState();
    }

    void Start()
    {
        if (SelectedArrow)
        {
            SelectedArrow.enabled = false;
        }
    }

    void OnEnable()
    {
        // OnSelectEvent is static, so every enabled item hears every selection; unsubscribing in
        // OnDisable drops disabled items.
        OnSelectEvent += MapItem_OnSelectEvent;
        Rotor.OnRotorLevelFocus += Rotor_OnRotorLevelFocus;
    }

    void OnDisable()
    {
        OnSelectEvent -= MapItem_OnSelectEvent;
        Rotor.OnRotorLevelFocus -= Rotor_OnRotorLevelFocus;
    }

    void Rotor_OnRotorLevelFocus(MapLevelsGroup _MapLevelsGroup, int _levelNumber, Difficulty currentHard)
    {

    }

    void MapItem_OnSelectEvent(MapItem MapItem, MapLevelsGroup _currentMapLevelsGroup)
    {
        // Only other items of the same group go back to their default colour; items in other
        // groups keep theirs.
        if (MapItem != this && currentMapLevelsGroup == _currentMapLevelsGroup)
        {
            SetDefaultColor();
        }
    }

    int GetNumber(string _from)
    {
        int number = 0;
        string nam = _from.Substring(_from.IndexOf("(") + 1);
        nam = nam.Replace(")", string.Empty);

        int.TryParse(nam, out number);

        return number;
    }

    void LoadStars()
    {
        // Only the level number is compared, so every difficulty item of the just-completed level
        // plays the animation.
        if (PlayerPrefs.GetInt("LevelCompletedRightNow") == currentLevelNumber)
        {
            StartCoroutine(LevelCompletedRightNow());
        }
        else
        {
            // The key looks like "Level_3_Easystars". A count of -1 from an ad unlock or 0 shows
            // no stars, and the count has to fit the stars collected in Awake.
            for (int i = 0; i < PlayerPrefs.GetInt(currentLevelName + "_" + currentHard + "stars"); i++)
            {
                list_stars[i].GetComponent<Animator>().SetBool("enabled", true);
            }
        }
    }

    IEnumerator LevelCompletedRightNow()
    {
        for (int i = 0; i < PlayerPrefs.GetInt(currentLevelName + "_" + currentHard + "stars"); i++)
        {
            // Each earned star fires its trigger half a second after the previous one; disabling
            // the object stops the coroutine partway.
            list_stars[i].GetComponent<Animator>().SetTrigger("Trigger");
            yield return new WaitForSeconds(0.5f);
        }
    }

    void CheckLevelState()
    {
        switch (currentHard)
        {
            case Difficulty.Easy:
                // Level 1 Easy is always open; other Easy levels open from their own stars (or the
                // -1 of an ad unlock), or when the previous level has Easy or Hard stars.
                if (currentLevelNumber == 1 || PlayerPrefs.GetInt(currentLevelName + "_" + Difficulty.Easy + "stars") != 0)
                {
                    isLevelUnlocked = true;
                    if (goLocker)
                    {
                        goLocker.GetComponent<Animator>().SetBool("locked", false);
                    }
                }
                else if (currentLevelNumber > 1 &&
                    PlayerPrefs.GetInt("Level_" + (currentLevelNumber - 1) + "_" + Difficulty.Hard + "stars") > 0)
                {
                    if (goLocker)
                    {
                        goLocker.GetComponent<Animator>().SetBool("locked", false);
                    }
                    isLevelUnlocked = true;
                }
                else if (currentLevelNumber > 1 &&
                    PlayerPrefs.GetInt("Level_" + (currentLevelNumber - 1) + "_" + Difficulty.Easy + "stars") > 0)
                {
                    if (goLocker)
                    {
                        goLocker.GetComponent<Animator>().SetBool("locked", false);
                    }
                    isLevelUnlocked = true;
                }
                else
                {
                    if (goLocker)
                    {
                        // A locked item turns the locker object on rather than setting its
                        // animator, unlike the unlocked branches.
                        goLocker.SetActive(true);
                    }
                    isLevelUnlocked = false;
                }
                break;

            case Difficulty.Medium:
                // A nonzero count, including the -1 of an ad unlock, opens the level; otherwise
                // this level's Easy stars or the previous level's Medium stars do.
                if (PlayerPrefs.GetInt(currentLevelName + "_" + Difficulty.Medium + "stars") != 0)
                {
                    if (goLocker)
                    {
                        goLocker.GetComponent<Animator>().SetBool("locked", false);
                    }

                    isLevelUnlocked = true;
                }
                else if (PlayerPrefs.GetInt(currentLevelName + "_" + Difficulty.Easy + "stars") != 0)
                {
                    if (goLocker)
                    {
                        goLocker.GetComponent<Animator>().SetBool("locked", false);
                    }
                    isLevelUnlocked = true;
                }
                else if (currentLevelNumber > 1 &&
                    PlayerPrefs.GetInt("Level_" + (currentLevelNumber - 1) + "_" + Difficulty.Medium + "stars") > 0)
                {
                    if (goLocker)
                    {
                        goLocker.GetComponent<Animator>().SetBool("locked", false);
                    }
                    isLevelUnlocked = true;
                }
                else
                {
                    if (goLocker)
                    {
                        goLocker.SetActive(true);
                    }
                    isLevelUnlocked = false;
                }
                break;

            case Difficulty.Hard:
                // Hard opens on its own nonzero stars, on this level's Medium stars, or on the
                // previous level's Hard stars above 0. For example, level 4 with no Hard or Medium
                // stars but Level_3_Hardstars at 2 is unlocked. A -1 on the previous level does
                // not pass the "> 0" test.
                if (PlayerPrefs.GetInt(currentLevelName + "_" + Difficulty.Hard + "stars") != 0)
                {
                    if (goLocker)
                    {
                        goLocker.GetComponent<Animator>().SetBool("locked", false);
                    }
                    isLevelUnlocked = true;
                }
                else if (PlayerPrefs.GetInt(currentLevelName + "_" + Difficulty.Medium + "stars") != 0)
                {
                    if (goLocker)
                    {
                        goLocker.GetComponent<Animator>().SetBool("locked", false);
                    }
                    isLevelUnlocked = true;
                }
                else if (currentLevelNumber > 1 &&
                  PlayerPrefs.GetInt("Level_" + (currentLevelNumber - 1) + "_" + Difficulty.Hard + "stars") > 0)
                {
                    if (goLocker)
                    {
                        goLocker.GetComponent<Animator>().SetBool("locked", false);
                    }
                    isLevelUnlocked = true;
                }
                else
                {
                    if (goLocker)
                    {
                        goLocker.SetActive(true);
                    }
                    isLevelUnlocked = false;
                }
                break;
        }
    }

    void UnlockLevel()
    {
    }

    void Select()
    {
        if (isLevelUnlocked)
        {
            SelectLevel();
            if (OnSelectEvent != null) OnSelectEvent(this, currentMapLevelsGroup);

            // Needs a MapButtons component on a parent; the arrow moves to this item's own
            // SelectedArrow.
            GetComponentInParent<MapButtons>().SetSelectedArrow(SelectedArrow);
        }
        else
        {
            // Called with no argument, unlike the unlocked branch, which passes this item's arrow.
            GetComponentInParent<MapButtons>().SetSelectedArrow();

            // The callback only marks the item unlocked and opens its locker; it neither plays a
            // voice line nor raises OnSelectEvent, so a further tap is what selects the item.
            GetComponentInParent<MapPurchaseController>().OpenAwardLevel(() =>
            {
                //level unlocked by watch ads
                PlayerPrefs.SetInt(currentLevelName + "_" + currentHard + "stars", -1);
                if (goLocker)
                {
                    goLocker.GetComponent<Animator>().SetBool("locked", false);
                }
                isLevelUnlocked = true;

            }, currentHard);
        }
    }

    void SelectLevel()
    {
        // Releases the voice group before one of three clips for this difficulty is started in it.
        AudioController.Release(StreamGroup.VOICE);

        switch (currentHard)
        {
            case Difficulty.Easy:
                AudioController.PlayRandom("n-1", "n-2", "n-3").Group(StreamGroup.VOICE).Start();
                break;

            case Difficulty.Medium:
                AudioController.PlayRandom("n-4", "n-5", "n-6").Group(StreamGroup.VOICE).Start();
                break;

            case Difficulty.Hard:
                AudioController.PlayRandom("n-7", "n-8", "n-9").Group(StreamGroup.VOICE).Start();
                break;
            default:
                break;
        }
    }

    public void SetColorSelected()
    {
        GetComponent<Image>().color = colorSelected;
    }

    public void SetDefaultColor()
    {
        GetComponent<Image>().color = colorDefault;
    }

    public void SimulateLocker()
    {

    }

    /// <summary>
    /// Needs the "LockerObj" child found in Awake. It sets the locker to locked and fires its
    /// trigger, then marks this item's own animator as selected.
    /// </summary>
    public void PrepareSimulateLocker()
    {
        goLocker.GetComponent<Animator>().SetBool("locked", true);
        goLocker.GetComponent<Animator>().SetTrigger("Trigger");
        GetComponent<Animator>().SetBool("select", true);
    }
}
