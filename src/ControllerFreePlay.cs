/*
 * Runs the endless mode on top of GameController. The timer only counts up and always shows three
 * stars, and each passed car raises a counter. At game over the best car count is stored in
 * PlayerPrefs under the current scene's name plus "Score". While a run beats that stored best,
 * every tenth car spawns a short-lived random effect.
 */
using UnityEngine;
using System.Collections.Generic;
using OBTAVEL.SceneManagement;

public class ControllerFreePlay : GameController
{
    /// <summary>
    /// Static, so the prefabs are loaded from Resources once and shared by every instance.
    /// </summary>
    static List<GameObject> list_SrcBestScoreEffect=new List<GameObject>();

    public override void TimerUpdate()
    {
        timer += Time.deltaTime;

        if (PanelTimer.instance)
        {
            PanelTimer.instance.SetStars(3);
        }

        if (txtTextTimer)
        {
            // The cast truncates, so 12.9 seconds shows as 12.
            txtTextTimer.text = ((int)timer).ToString();
        }

    }

    public override void SetLevelNameToLoad()
    {
        LevelParams.currentLevelName = "Level_Infinity";
    }

    public override void CarPassed()
    {
        if (currentGameState == GameState.gameGoing)
        {
            currentCarCount++;

            if (txtCarsCounter)
            {
                txtCarsCounter.text = currentCarCount.ToString();
            }

            // The stored best only changes in GameOverScore, so this compares against the best
            // from before the run: with best 25, cars 30 and 40 fire the effect and cars 26 to 29
            // do not.
            if (currentCarCount> PlayerPrefs.GetInt(SceneLoaderBase.GetCurrentSceneName()+"Score")&&currentCarCount%10==0)
            {
                LaunchBestScoreEffect();
            }
        }
    }

    void LaunchBestScoreEffect()
    {
        if(list_SrcBestScoreEffect.Count == 0)
        {
            list_SrcBestScoreEffect.AddRange(Resources.LoadAll<GameObject>("Effects/BestScoreEffects"));
        }

        GameObject src = list_SrcBestScoreEffect[Random.Range(0, list_SrcBestScoreEffect.Count)];
        // The copy appears at the prefab's own position and is destroyed after 2 seconds.
        Destroy(Instantiate(src, src.transform.position, Quaternion.identity), 2);
    }

    public override void GameOverScore()
    {
        int _bestScore= PlayerPrefs.GetInt(SceneLoaderBase.GetCurrentSceneName() + "Score");

        if (currentCarCount> _bestScore)
        {
            _bestScore = currentCarCount;
            PlayerPrefs.SetInt(SceneLoaderBase.GetCurrentSceneName() + "Score", currentCarCount);
            PlayerPrefs.Save();
        }


        PanelLoose.instance.ShowScore(currentCarCount, _bestScore);
        AnalyticsLogEventInfinity(currentCarCount,timer);
    }


    public override void CarTimerUpdate()
    {
        if (txtCarsCounter)
        {
            txtCarsCounter.text = (currentCarCount).ToString();
        }
    }
}
