/*
 * Represents one timer bar. It remembers the ProgressBar image's starting size, scales the bar's
 * width, fades the bar out once through DisableMe, and restores everything through NullMe.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PanelTimerItem : MonoBehaviour
{
	public enum PanelType { one, two, three}
	public PanelType currentPanelType;

	Image ProgressBar;

	public bool isDisabled;

	Vector2 defSizeDelta;

	private void Awake()
	{
		foreach (var item in GetComponentsInChildren<Transform>(true))
		{
			if (item.name == "ProgressBar")
				ProgressBar = item.GetComponent<Image>();
		}
		// A child named ProgressBar must exist, because its size is read here.
		defSizeDelta = ProgressBar.rectTransform.sizeDelta;
	}

	public void SetScale(float _scale)
	{
		// Only the width is scaled: a default size of 200 by 20 with a _scale of 0.5 gives 100 by
		// 20.
		ProgressBar.rectTransform.sizeDelta = new Vector2(defSizeDelta.x * _scale, defSizeDelta.y);
	}

	public void NullMe()
	{
		ProgressBar.rectTransform.sizeDelta = defSizeDelta;
		ProgressBar.transform.localScale = new Vector3(1, 1, 1);
		ProgressBar.color = new Color(ProgressBar.color.r, ProgressBar.color.g, ProgressBar.color.b, 0.007f);
		gameObject.SetColor(1, new Dictionary<string, float>() { { "ProgressBar", 0.01f } });
		// Clearing the flag lets DisableMe fade the bar again after a restart.
		isDisabled = false;
	}

	public void DisableMe()
	{
		if (!isDisabled)
		{
			StartCoroutine(gameObject.LerpColor(0, 1, new Dictionary<string, float>() { { "ProgressBar", 0.01f } }));
			isDisabled = true;
		}
	}
}
