/*
 * Base for reward panels: the purchase button shows a rewarded ad when one is ready, and the ad's
 * reward callback runs the subclass's Action, resets the interstitial timer and hides the panel.
 * When no ad is ready or it cannot be shown, the interstitial delay is marked done instead.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PurchaseController : MonoBehaviour
{
    public GameObject PurchasePanel;
    public Button PurchaseButton;
    /// <summary>
    /// Subclasses must set this before a reward is granted, because the reward callback calls it.
    /// </summary>
    protected Action Action { get; set; }

    protected virtual void Start()
    {
        PurchaseButton.onClick.AddListener(() =>
        {
            if (ManagerGoogle.IsRewardedReady())
            {
                if (ManagerGoogle.TryShowRewardedVideoAd(() =>
                {
                    Action();
                    ManagerGoogle.ResetLastInterstitialTime();
                    HidePanel();
                }))
                {
                    // A shown ad skips the fallback below.
                    return;
                }
            }
            ManagerGoogle.SetInterDelayDone();
        });
    }

    protected void ShowPanel()
    {
        if (PurchasePanel)
        {
            PurchasePanel.SetActive(true);
        }
    }

    public void HidePanel()
    {
        if (PurchasePanel)
        {
            PurchasePanel.SetActive(false);
        }
    }
}
