/*
 * Runs the win panel and its star reveal. Awake builds one StarsParams for each child whose name
 * contains StarHolder, taking its Animator, star image and firework object. It then sorts them by
 * a number taken from the holder's name, so list order follows those numbers. SetStars reveals the
 * first stars in that order, one every half second, and each firework is switched off five seconds
 * after it starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using OBTAVEL;
using UnityEngine.UI;
using System;

public class PanelWin : MonoBehaviour, IExternalLinkView
{
    public static PanelWin instance;

    public Sprite starTaken;

    GameObject Panel_WinObjs;

    /// <summary>
    /// Holds the references for one star; number is the sort key read from the holder's name.
    /// </summary>
    public class StarsParams
    {
        public int number;
        public Animator anim;
        public Image imgStar;
        public GameObject goParticle;
    }

    List<StarsParams> list_stars = new List<StarsParams>();

    bool IExternalLinkView.IsStatic
    {
        get
        {
            return false;
        }
    }

    public void Awake ()
    {
        instance = this;

        foreach (var item in GetComponentsInChildren<Transform>(true))
        {
            if (item.name.Contains("StarHolder"))
            {
                StarsParams tempParams = new StarsParams();
                tempParams.anim = item.GetComponent<Animator>();

                foreach (var item2 in item.GetComponentsInChildren<Transform>(true))
                {
                    if (item2.name == "StarIimge")
                        tempParams.imgStar = item2.GetComponent<Image>();
                    else if (item2.name.Contains("Firework"))
                        tempParams.goParticle = item2.gameObject;
                }

                tempParams.number = StaticParams.GetNumberFromName(item.name);
                list_stars.Add(tempParams);
            }
            else if (item.name == "Panel_WinObjs")
            {
                Panel_WinObjs = item.gameObject;
                Panel_WinObjs.SetActive(false);
            }
        }

        // Sorts in ascending order; the indexes used in ShowStars depend on this order, not on
        // hierarchy order.
        list_stars.Sort((us1, us2) => us1.number.CompareTo(us2.number));
    }

	public void SetStars(int _starCount)
	{
        StartCoroutine(ShowStars(_starCount));
	}

    IEnumerator ShowStars(int _starCount)
    {
        yield return new WaitForEndOfFrame();

        // _starCount must not exceed the number of holders found. With 3, the stars appear at 0,
        // 0.5 and 1 second after the first frame ends.
        for (int i = 0; i < _starCount; i++)
        {
            list_stars[i].anim.SetTrigger("Trigger");
            list_stars[i].imgStar.sprite = starTaken;
            list_stars[i].goParticle.SetActive(true);

            // This runs on its own, so the next star is not delayed by the five-second particle
            // wait.
            StartCoroutine(DisableParticle(list_stars[i].goParticle));
            yield return new WaitForSeconds(0.5f);
        }
    }
    IEnumerator DisableParticle(GameObject _go)
    {
        yield return new WaitForSeconds(5);
        _go.SetActive(false);
    }

    public void ShowHidePanel(bool isShow)
    {
        Panel_WinObjs.SetActive(isShow);

        if (isShow)
            ExternalLinksManager.AddLink(this);
        else
            ExternalLinksManager.DeleteLink(this);
    }

    void IExternalLinkView.Show(bool param)
    {
        gameObject.SetActive(param);
    }
}
