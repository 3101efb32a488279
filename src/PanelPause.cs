/*
 * Controls the pause panel and ties it to the game state and to PauseManager. Showing the panel
 * registers it, switches a running game to gameOver and pauses. Hiding it unpauses, forces the
 * state back to gameGoing and unregisters it. All three buttons take the same path: they unpause
 * at once, then IeDelay unpauses again after the frame ends and hides the panel 0.2 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using OBTAVEL;
using UnityEngine.UI;

public class PanelPause : MonoBehaviour, IExternalLinkView
{
	public static PanelPause instance;


	GameObject Panel_PauseObj;
	GameObject PanelInfinity;

	Text TextBestScore;
	Text TextScore;

    /// <summary>
    /// This is an explicit implementation, so IsStatic can be reached only through the interface.
    /// </summary>
    bool IExternalLinkView.IsStatic
    {
        get
        {
			return false;
        }
    }

    private void Awake()
	{
		instance = this;

		foreach (var item in GetComponentsInChildren<Transform>(true))
		{
			if (item.name == "Panel_PauseObj")
			{
				Panel_PauseObj = item.gameObject;
				Panel_PauseObj.SetActive(false);
			}
			else if (item.name == "PanelInfinity")
				PanelInfinity = item.gameObject;
			else if (item.name == "TextBestScore")
				TextBestScore = item.GetComponent<Text>();
			else if (item.name == "TextScore")
				TextScore = item.GetComponent<Text>();
			else if (item.name == "ButtonPauseNext")
				item.GetComponent<Button>().onClick.AddListener(() =>
				{
					PauseManager.SetPause(false);
					StartCoroutine(IeDelay());
				});
            else if(item.name == "ButtonMenu")
                item.GetComponent<Button>().onClick.AddListener(() =>
                {
                    PauseManager.SetPause(false);
                    StartCoroutine(IeDelay());
                });
            else if (item.name == "ButtonAgain")
                item.GetComponent<Button>().onClick.AddListener(() =>
                {
                    PauseManager.SetPause(false);
                    StartCoroutine(IeDelay());
                });
        }
	}

	IEnumerator IeDelay()
	{
        // The pause is cleared again after the frame ends, and ShowHidePanel(false) at the end
        // clears it once more and resets the game state.
        yield return new WaitForEndOfFrame();
        PauseManager.SetPause(false);
        yield return new WaitForSeconds(0.2f);
        ShowHidePanel(false);
    }

	public void ShowHidePanel(bool isShow)
	{
		Panel_PauseObj.SetActive(isShow);

		if (isShow)
		{
            ExternalLinksManager.AddLink(this);
			// Only a running game is switched to gameOver; any other state is left as it is.
			if(GameController.instance.currentGameState == GameController.GameState.gameGoing)
            	GameController.instance.currentGameState = GameController.GameState.gameOver;

            PauseManager.SetPause(true);
        }
        else
		{
			PauseManager.SetPause(false);
			// This is set unconditionally, so hiding the panel leaves the game in gameGoing
			// whatever state it had before the panel was shown.
			GameController.instance.currentGameState = GameController.GameState.gameGoing;
            ExternalLinksManager.DeleteLink(this);
        }
	}

	public void ShowScore(int currentScore, int bestScore)
	{
		PanelInfinity.gameObject.SetActive(true);
        TextBestScore.text = "Best score: " + bestScore;
        TextScore.text = "Score: " + currentScore;
    }

	void IExternalLinkView.Show(bool param)
	{
		// Unlike ShowHidePanel, this toggles the whole object rather than Panel_PauseObj.
		gameObject.SetActive(param);
    }
}
