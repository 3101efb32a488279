/*
 * Drives a map button that tints its child named "Image" by a MapItem's difficulty and, on the
 * infinity map, loads a level scene after a short delay. SetColor relies on the image found in
 * Awake. InitButtonForInfinity stores the level number that the delayed scene switch reads when it
 * fires.
 */
using System.Collections;
using System.Collections.Generic;
using OBTAVEL.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class MapButtonPlay : MonoBehaviour
{
    Image image;
    IEnumerator ieCol;
    int currentLevelNumber;
    void Awake()
    {
        foreach (var tr in GetComponentsInChildren<Transform>(true))
        {
            if (tr.name == "Image")
            {
                image = tr.GetComponent<Image>();
            }
        }
    }

    public void SetColor(MapItem _MapItem)
    {
        // Grey stays for any difficulty outside the three cases below.
        Color _color = Color.grey;
        switch (_MapItem.currentHard)
        {
            case MapItem.Difficulty.Easy:
                _color = Color.green;
                break;

            case MapItem.Difficulty.Medium:
                _color = Color.yellow;
                break;

            case MapItem.Difficulty.Hard:
                _color = Color.red;
                break;

            default:
                break;
        }

        image.color = _color;
    }

    public void InitButtonForInfinity(int _currentLevelNumber)
    {
        currentLevelNumber = _currentLevelNumber;

        //для бесконечного уровня свой путь из карты уровня
        GetComponent<Button>().onClick.AddListener(() =>
        {
            StartCoroutine(IeButtonSelectLevel());
        });
    }

    IEnumerator IeButtonSelectLevel()
    {
        yield return new WaitForSeconds(0.8f);
        // For level 4 this loads the scene "Level_4_Enf".
        SceneLoaderBase.SwitchToScene(string.Concat("Level_", currentLevelNumber, "_Enf"));
    }
}
