/*
 * Runs a horizontal carousel of level cards. A current index and an offset, deltaStep, place card
 * i at the center point's x plus deltaStep plus i times distanceBetween, so keeping deltaStep at
 * minus the index times distanceBetween centers the current card. Buttons and swipes move the
 * index by one within the list's bounds, shift the offset, raise static events with the newly
 * centered card and refresh which arrow buttons work. Update eases every card toward its slot each
 * frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapScroller : MonoBehaviour
{

    /// <summary>
    /// Static handle to the most recently awakened scroller.
    /// </summary>
    public static MapScroller instance;
    private Transform Point_Left;
    private Transform Point_Center;
    private Transform Point_Right;

    public int currentCounter;

    public float distanceBetween = 5;
    public float deltaStep;

    public static event MoveAction OnNext;
    public static event MoveAction OnPrev;
    public static event MoveAction OnMapScrollerFocus;

    public delegate void MoveAction(MapScrollItem _MapScrollItem);

    private Button ButtonPrev;
    private Button ButtonNext;

    public List<MapScrollItem> list_MapItem = new List<MapScrollItem>();

    void Awake()
    {
        instance = this;

        // Card order follows child order in the hierarchy, and that order is the index.
        list_MapItem.AddRange(GetComponentsInChildren<MapScrollItem>());


        // Point_Center must exist among the children, since Start and Update read its position.
        foreach (Transform item in GetComponentsInChildren<Transform>())
        {
            if (item.name == "Point_Left")
            {
                Point_Left = item;
            }
            else if (item.name == "Point_Center")
            {
                Point_Center = item;
            }
            else if (item.name == "Point_Right")
            {
                Point_Right = item;
            }

        }


        if (GameObject.Find("ButtonPrev"))
        {
            ButtonPrev = GameObject.Find("ButtonPrev").GetComponent<Button>();
            ButtonPrev.onClick.AddListener(() =>
            {
                Prev();
            });
        }
        if (GameObject.Find("ButtonNext"))
        {
            ButtonNext = GameObject.Find("ButtonNext").GetComponent<Button>();
            ButtonNext.onClick.AddListener(() =>
            {
                Next();
            });
        }

    }

    private void OnEnable()
    {
        // Swiping left moves to the next card and swiping right to the previous one.
        Swipe.OnSwipeLeft += Swipe_OnSwipeLeft;
        Swipe.OnSwipeRight += Swipe_OnSwipeRight;
    }

    void OnDisable()
    {
        Swipe.OnSwipeLeft -= Swipe_OnSwipeLeft;
        Swipe.OnSwipeRight -= Swipe_OnSwipeRight;
    }

    private void Swipe_OnSwipeRight()
    {
        Prev();
    }

    private void Swipe_OnSwipeLeft()
    {
        Next();
    }

    void Start()
    {
        // Snaps cards straight to their slots: if SetStartLevel ran earlier, the chosen card
        // starts centered; otherwise the cards slide there in Update.
        for (int i = 0; i < list_MapItem.Count; i++)
        {
            list_MapItem[i].transform.position = new Vector3(Point_Center.position.x + deltaStep + distanceBetween * i, list_MapItem[i].transform.position.y, list_MapItem[i].transform.position.z);
        }
    }

    /// <summary>
    /// The caller must pass an index from 0 to Count minus 1. For example, distanceBetween 5 and
    /// level 2 give deltaStep -10, which puts card 2 at the center and card 3 five units to its
    /// right.
    /// </summary>
    public void SetStartLevel(int _level)
    {
        currentCounter = _level;
        RefreshInteractableButtons();
        deltaStep = -distanceBetween * _level;
        OnMapScrollerFocus(list_MapItem[_level]);
    }

    void Update()
    {
        for (int i = 0; i < list_MapItem.Count; i++)
        {
            // Each frame closes a deltaTime times 3 fraction of the remaining gap, in x only, so
            // cards ease in rather than move at constant speed; at 60 fps that is about 5 percent
            // of the gap per frame.
            list_MapItem[i].transform.position = Vector3.Lerp(list_MapItem[i].transform.position, new Vector3(Point_Center.position.x + deltaStep + distanceBetween * i, list_MapItem[i].transform.position.y, list_MapItem[i].transform.position.z), Time.deltaTime * 3);
        }
    }

    void Next()
    {
        // Stops at the last card, and the buttons are refreshed even when nothing moved.
        if (currentCounter + 1 < list_MapItem.Count)
        {
            if (ButtonPrev)
            {
                ButtonPrev.interactable = true;
            }

            currentCounter++;
            // Shifts the offset one spacing left so the new current card lands on the center.
            deltaStep -= distanceBetween;
            OnNext(list_MapItem[currentCounter]);
        }
        RefreshInteractableButtons();
    }

    void Prev()
    {
        // Stops at the first card.
        if (currentCounter > 0)
        {
            if (ButtonNext)
            {
                ButtonNext.interactable = true;
            }

            currentCounter--;
            deltaStep += distanceBetween;
            if (OnPrev != null)
            {
                OnPrev(list_MapItem[currentCounter]);
            }

        }
        else
        {

        }
        RefreshInteractableButtons();
    }

    void RefreshInteractableButtons()
    {
        // At either end only the button pointing past the end is disabled; Next or Prev re-enabled
        // the other one before the move.
        if (currentCounter == 0)
        {
            if (ButtonPrev)
            {
                ButtonPrev.interactable = false;
            }
        }
        else if (currentCounter == (list_MapItem.Count - 1))
        {
            if (ButtonNext)
            {
                ButtonNext.interactable = false;
            }
        }
        else
        {
            if (ButtonPrev)
            {
                ButtonPrev.interactable = true;
            }
            if (ButtonNext)
            {
                ButtonNext.interactable = true;
            }
        }
    }



}
