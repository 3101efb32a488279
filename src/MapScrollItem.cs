/*
 * Sets up one level card of the scrolling map from its object name: the level label, a best score
 * read from PlayerPrefs and, in infinity mode, its play button. Selecting the card loads that
 * level's infinity scene after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MapScrollItem : MonoBehaviour
{  
    public GameType currentGameType;

    public int currentLevelNumber;    

    void Awake()
    {
        currentLevelNumber = StaticParams.GetNumberFromName(name);

        // Passing true includes inactive children, so the texts are filled even when they are
        // hidden.
        foreach (Transform item in GetComponentsInChildren<Transform>(true))
        {
            if (item.name == "TextScore")
            {
                // A stored score of 0, which is also the default when no key exists, shows no
                // text; for example, level 4 reads Level_4_EnfScore.
                if (PlayerPrefs.GetInt("Level_" + currentLevelNumber.ToString() + "_EnfScore") != 0)
                {
                    item.GetComponent<Text>().text = "Best score: " + PlayerPrefs.GetInt("Level_" + currentLevelNumber.ToString() + "_EnfScore"); ;
                }
                else
                {
                    item.GetComponent<Text>().text = string.Empty;
                }

            }
            else if (item.name == "TextLevelNumber")
            {
                item.GetComponent<Text>().text = "Level " + currentLevelNumber;
            }
        }

        if (currentGameType == GameType.infinity)
        {
            GetComponentInChildren<MapButtonPlay>().InitButtonForInfinity(currentLevelNumber);
        }


    }

    public void ButtonSelectLevel()
    {
        StartCoroutine(IeButtonSelectLevel());
    }

    /// <summary>
    /// Waits 0.1 s of scaled time before loading.
    /// </summary>
    IEnumerator IeButtonSelectLevel()
    {
        Debug.Log("1");
        yield return new WaitForSeconds(0.1f);
        Debug.Log("2");
        if (currentGameType == GameType.infinity)
        {
            // The scene name is built from the level number, such as Level_4_Enf; other game types
            // load nothing here.
            OBTAVEL.SceneLoader.SwitchToScene("Level_" + currentLevelNumber + "_Enf", OBTAVEL.SceneManagement.TransitionMethod.Fade);
        }

    }
}
