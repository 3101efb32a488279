/*
 * Shows, hides and collects a star object. Collecting spawns a pickup effect loaded in Awake and
 * removes it after 5 seconds.
 */
using UnityEngine;

public class ExtraStar : MonoBehaviour {

    GameObject srcEffect;
    bool isExtraStarNotAllowed;

	void Awake () {

        srcEffect=Resources.Load<GameObject>("Effects/3D_PickItem_04 (S=3.00)");
    }

    public void HideStar()
    {
        if(isExtraStarNotAllowed == false)
        {
            gameObject.SetActive(false);
        }
    }

    public void ShowStar()
    {
        if (isExtraStarNotAllowed == false)
        {
            gameObject.SetActive(true);
        }
    }

    public void TakeStar()
    {
        GameObject effect = Instantiate(srcEffect,
                                    transform.position, Quaternion.identity);
        Destroy(effect, 5);
        gameObject.SetActive(false);
    }

    public void ForbidStar()
    {
        // Nothing here clears this flag, so after this call ShowStar and HideStar do nothing and
        // the star stays hidden.
        isExtraStarNotAllowed = true;
        gameObject.SetActive(false);
    }
}
