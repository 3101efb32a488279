/*
 * Wires the main menu's three scene buttons to a short delayed, faded switch to the level map, the
 * infinite map or the train shop, finding each button by object name at Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
    private Button ButtonLevels;
    private Button ButtonFreePlay;
    private Button ButtonShop;

    void Awake()
    {
        var obj_ButtonLevels = GameObject.Find("ButtonLevels");
        // A missing button object is skipped, so the menu works with any subset of the three
        // buttons.
        if (obj_ButtonLevels)
        {
            ButtonLevels = obj_ButtonLevels.GetComponent<Button>();
            ButtonLevels.onClick.AddListener(() =>
            {
                StartCoroutine(SwitchSceneDelayed(OBTAVEL.Scenes.Map));
            });
        }
        var obj_ButtonFreePlay = GameObject.Find("ButtonFreePlay");
        if (obj_ButtonFreePlay)
        {
            ButtonFreePlay = obj_ButtonFreePlay.GetComponent<Button>();
            ButtonFreePlay.onClick.AddListener(() =>
            {
                StartCoroutine(SwitchSceneDelayed(OBTAVEL.Scenes.MapInfinity));
            });
        }
        var obj_ButtonShop = GameObject.Find("ButtonShop");
        if (obj_ButtonShop)
        {
            ButtonShop = obj_ButtonShop.GetComponent<Button>();
            ButtonShop.onClick.AddListener(() =>
            {
                StartCoroutine(SwitchSceneDelayed(OBTAVEL.Scenes.ShopTrains));
            });
        }

    }

    /// <summary>
    /// Waits 0.2 s of scaled time before switching, so with Time.timeScale at 0 the switch does not
    /// happen. Each click starts its own coroutine.
    /// </summary>
    IEnumerator SwitchSceneDelayed(OBTAVEL.Scenes target)
    {
        yield return new WaitForSeconds(0.2f);
        OBTAVEL.SceneLoader.SwitchToScene(target , OBTAVEL.SceneManagement.TransitionMethod.Fade);
    }
}
