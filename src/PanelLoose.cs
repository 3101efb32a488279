/*
 * Drives the game-over panel. Awake finds its child objects by name and hides them. ShowHidePanel
 * toggles the panel and registers it with ExternalLinksManager while it is visible, and ShowScore
 * fills in the score texts. Awake must run before the other methods, because they use the
 * references it caches.
 */
using System.Collections.Generic;
using UnityEngine;
using OBTAVEL;
using UnityEngine.UI;
using DG.Tweening;

public class PanelLoose : MonoBehaviour, IExternalLinkView
{
	public static PanelLoose instance;


	GameObject Panel_GameOverObj;
	GameObject PanelInfinity;

	Text TextBestScore;
	Text TextScore;

	public bool IsStatic
	{
		get
		{
			return false;
		}
	}

	private void Awake()
	{
		instance = this;

		// Passing true includes inactive children, so objects that start hidden in the scene are
		// still found.
		foreach (var item in GetComponentsInChildren<Transform>(true))
		{
			if (item.name == "Panel_GameOverObj")
			{
				Panel_GameOverObj = item.gameObject;
				Panel_GameOverObj.SetActive(false);
			}
			else if (item.name == "PanelInfinity")
			{
				PanelInfinity = item.gameObject;
				PanelInfinity.SetActive(false);
			}
			else if (item.name == "TextBestScore")
				TextBestScore = item.GetComponent<Text>();
			else if (item.name == "TextScore")
				TextScore = item.GetComponent<Text>();
        }
	}

	public void ShowHidePanel(bool isShow)
	{
		Panel_GameOverObj.SetActive(isShow);

		if (isShow)
		{
            // The panel is registered only while it is shown; hiding it removes the link again.
            ExternalLinksManager.AddLink(this);
			gameObject.SetColor(0);
			StartCoroutine(gameObject.LerpColor(255, 1, new Dictionary<string, float>() { { "BGDark", 0.6f } }));
        }
        else
		{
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
		// Toggles only the inner panel and leaves this component's own object active.
		Panel_GameOverObj.SetActive(param);
	}
}
