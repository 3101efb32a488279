/*
 * Wires the scene's UI buttons, found by object name among its children, to delayed scene
 * switches, level restarts and score posting, and shows the win or loss panel when GameController
 * raises its static events. Awake sets the shared instance and attaches the listeners; OnEnable
 * and OnDisable pair the event subscriptions with the object's active state. Most button actions
 * go through Invoke with a 0.2 second delay, so each of those listeners names its target method as
 * a string.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using OBTAVEL;
using System.Collections.Generic;
using System;

public class GameButtons : MonoBehaviour
{
    #region VARIABLES    
    private Image ImageBanner;

    public static GameButtons instance;

    private List<Image> list_stars = new List<Image>();
    #endregion
    #region OVERRIDE_FUNCTIONS
    void Awake()
    {
        instance = this;
        // Passing true also returns inactive children and this object itself, so buttons on hidden
        // panels are wired too.
        foreach (Transform inst in GetComponentsInChildren<Transform>(true))
        {
            if (inst.name == "ButtonAgain")
            {
                // The Invoke string must match a method name on this class exactly; renaming a
                // method breaks the button without a compile error.
                inst.GetComponent<Button>().onClick.AddListener(() => { Invoke("ButtonAgain", 0.2f); });
            }
            else if (inst.name == "ButtonMenu")
            {
                inst.GetComponent<Button>().onClick.AddListener(() => { Invoke("ButtonMenu", 0.2f); });
            }
            else if (inst.name == "ButtonNext")
            {
                inst.GetComponent<Button>().onClick.AddListener(() => { Invoke("ButtonNext", 0.2f); });
            }
            else if (inst.name == "ButtonRating")
            {
                inst.GetComponent<Button>().onClick.AddListener(() => { Invoke("ButtonRating", 0.2f); });
            }
            else if (inst.name == "ButtonPause")
            {
                // Pause opens its panel at once, with no delay.
                inst.GetComponent<Button>().onClick.AddListener(() => { PanelPause.instance.ShowHidePanel(true); });
            }
            else if (inst.name == "ImageBanner")
            {
                ImageBanner = inst.GetComponent<Image>();
            }
            else if (inst.name.Contains("ButtonShop"))
            {
               
                inst.GetComponent<Button>().onClick.AddListener(() => { 
                    Invoke("Shop",0.2f);
                });

            }
        }
        list_stars.Sort(delegate (Image us1, Image us2)
        {
            return GetNumber(us1.name).CompareTo(GetNumber(us2.name));
        });
    }
    void ButtonRating()
    {
        // PlayerPrefs.GetInt returns 0 when the level has no saved score key.
        RatingController.PostScore(PlayerPrefs.GetInt(Application.loadedLevelName + "Score"));
    }
    int GetNumber(string _from)
    {
        int result = 0;
        string temp = _from.Substring(_from.IndexOf("(") + 1);
        temp = temp.Replace(")", string.Empty);
        int.TryParse(temp, out result);
        return result;
    }


    private void OnEnable()
    {
        GameController.OnGameOver += GameController_OnGameOver;
        GameController.OnPause += GameController_OnPause;
        GameController.OnWin += GameController_OnWin;
    }
    private void OnDisable()
    {
        // Unsubscribing matters because the events are static and would otherwise keep calling
        // this object after it is disabled or destroyed.
        GameController.OnGameOver -= GameController_OnGameOver;
        GameController.OnPause -= GameController_OnPause;
        GameController.OnWin -= GameController_OnWin;
    }

    private void GameController_OnWin()
    {
        PanelWin.instance.ShowHidePanel(true);
    }

    private void GameController_OnPause()
    {
    }

    private void GameController_OnGameOver()
    {
        StartCoroutine(DelayShowPanel());
    }

    IEnumerator DelayShowPanel() {
        // WaitForSeconds uses scaled time, so the loss panel waits while the time scale is zero.
        yield return new WaitForSeconds(2f);
        PanelLoose.instance.ShowHidePanel(true);
    }

    void ButtonAgain()
    {
        PanelWin.instance.ShowHidePanel(false);
        PanelLoose.instance.ShowHidePanel(false);
        PanelPause.instance.ShowHidePanel(false);

        GameController.instance.Restart();
    }
    void ButtonMenu()
    {
        PanelPause.instance.ShowHidePanel(false);
        // Unity's bool check is false for a destroyed instance as well as null, falling back to
        // the regular map.
        if (GameController.instance)
        {
            if (GameController.instance.currentGameType == GameType.infinity)
            {
                SceneLoader.SwitchToScene(Scenes.MapInfinity);
            }
            else
            {
                SceneLoader.SwitchToScene(Scenes.Map);
            }
        }
        else {
            SceneLoader.SwitchToScene(Scenes.Map);

        }
    }
    void ButtonNext()
    {
        SceneLoader.SwitchToScene(OBTAVEL.Scenes.Map);
    }

	void Shop()
	{
		SceneLoader.SwitchToScene(OBTAVEL.Scenes.ShopTrains);
	}
    #endregion
}
