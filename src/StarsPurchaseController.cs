/*
 * Grants StarsPerAward stars for a watched rewarded ad: it saves the new total, counts the shop's
 * star label up to it and raises an event.
 */
using DG.Tweening;
using OBTAVEL;
using System;
using UnityEngine;
using UnityEngine.UI;

public class StarsPurchaseController : PurchaseController
{
    public event Action OnUpdatedCountOfStars;

    public int StarsPerAward;
    private Text _txtStars;

    private void Awake()
    {
        // Requires a ShopController in the scene at Awake, whose star text is the one animated.
        _txtStars = FindObjectOfType<ShopController>().TextStars;
    }

    protected override void Start()
    {
        base.Start();
        // Set after base.Start, which only adds the click listener that calls Action later.
        Action = () =>
        {           
            int count = PlayerPrefs.GetInt("starsCount", 0);
            // Arguments are evaluated left to right, so "from" is the old count, "to" is the new
            // one and count keeps the sum for saving. For example, 40 stars with StarsPerAward 10
            // animates 40 to 50 and saves 50.
            TextAmountAnimation(_txtStars, count, count += StarsPerAward);
            PlayerPrefs.SetInt("starsCount", count);
            PlayerPrefs.Save();
            if (OnUpdatedCountOfStars !=null)
                OnUpdatedCountOfStars();
        };
    }
    private void TextAmountAnimation(Text field, int from, int to, float time = 1f)
    {
        AudioController.PlaySound("coins_spend", StreamGroup.FX);

        int currentValue = from;
        // Tweens an int from "from" to "to" over time seconds, writing each step into the label.
        DOTween.To(() => currentValue, (value) =>
        {
            currentValue = value;
            field.text = currentValue.ToString();
        }, to, time);
    }

    private void Update()
    {
        // The editor-only U key plays the counter animation from 0 to 1000 without changing the
        // saved count.
        if(Application.isEditor && Input.GetKeyDown(KeyCode.U))
        {
            TextAmountAnimation(_txtStars, 0, 1000);
        }
    }
}
