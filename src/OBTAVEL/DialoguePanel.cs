/*
 * Shows and hides a panel by scaling it with DOTween on unscaled time, together with a blocker
 * object whose clicks close it. ShowPannel is the central path: it stores the state, opens a
 * window in which blocker clicks are ignored, animates, then creates or destroys the external
 * link. Subclasses hook in through OnBlockerClick, ShowPannel and the animation methods.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

namespace OBTAVEL
{
    [AddComponentMenu("UI/OBTAVEL/Dialogue Panel", 200)]
    public class DialoguePanel : MonoBehaviour, IExternalLink, IExternalLinkView, IExternalLinkBuilder
    {
        public bool contains_external_links;
        public float anim_duration = 0.2f;
        public Ease easing = Ease.InCubic;
        public RectTransform pannel;
        public GameObject blocker;
        protected bool pannel_shown = false;
        protected PointerClickHandler blocker_handler;
        float timeAllowBlocker;

        /// <summary>
        /// blocker must be assigned. A PointerClickHandler is added to it if missing, so its click
        /// event can be subscribed in OnEnable.
        /// </summary>
        protected void Awake()
        {
            blocker_handler = blocker.GetComponent<PointerClickHandler>();
            if (!blocker_handler)
            {
                blocker_handler = blocker.AddComponent<PointerClickHandler>();
            }
        }

        protected virtual void OnEnable()
        {
            // Every enable starts hidden, without a tween, and this also runs DestroyLink.
            ShowPannel(false, false);
            blocker_handler.click += BlockerClick;
        }

        protected virtual void OnDisable()
        {
            blocker_handler.click -= BlockerClick;

            // A panel disabled while shown removes the link it added in CreateLink.
            if (pannel_shown)
            {
                DestroyLink();
            }
        }

        protected void OnDestroy()
        {
            // Stops any running scale tween so none keeps targeting this panel after destruction.
            pannel.DOKill();
        }

        void BlockerClick(UnityEngine.EventSystems.PointerEventData data)
        {
            // Clicks are ignored until the animation plus one frame has passed. Opening at 10.0
            // with 0.2 duration and a 0.016 frame accepts clicks only after 10.216.
            if (timeAllowBlocker < Time.unscaledTime)
            {
                OnBlockerClick();
            }
        }

        protected virtual void OnBlockerClick()
        {
            ShowPannel(false);
        }

        public void TogglePannel()
        {
            ShowPannel(!pannel_shown);
        }

        protected virtual void ShowPannel(bool param, bool use_tween = true)
        {
            pannel_shown = param;
            timeAllowBlocker = Time.unscaledTime + anim_duration + Time.unscaledDeltaTime;
            AnimatePanel(param, use_tween);
            if (pannel_shown)
            {
                CreateLink();
            }
            else
            {
                DestroyLink();
            }
        }

        protected virtual void AnimatePanel(bool show, bool use_tween)
        {
            // Killing without completing drops a pending hide OnComplete, so a quick reopen is not
            // deactivated afterwards.
            pannel.DOKill();
            if (use_tween)
            {
                // Objects are activated before a show tween so the scale-up is visible. On hide
                // they are deactivated only when the tween completes.
                if (show)
                {
                    ActivatePanelObjects(show);
                }
                // SetUpdate(true) runs the tween on unscaled time, so it still animates while
                // paused.
                var p = new TweenParams().SetEase(easing).SetUpdate(true);
                if (!show)
                {
                    p.OnComplete(DeactivatePanelObjects);
                }
                TweenAnimation(show, p);
            }
            else
            {
                NoTweenAction(show);
                ActivatePanelObjects(show);
            }

        }

        protected virtual Tweener TweenAnimation(bool show, TweenParams tParams)
        {
            return pannel.DOScale(show ? 1 : 0, anim_duration).SetAs(tParams);
        }

        protected virtual void NoTweenAction(bool show)
        {
            pannel.localScale = show ? Vector3.one : Vector3.zero;
        }

        protected virtual void ActivatePanelObjects(bool param)
        {
            pannel.gameObject.SetActive(param);
            blocker.SetActive(param);
        }

        protected void DeactivatePanelObjects()
        {
            ActivatePanelObjects(false);
        }

        public bool IsStatic { get { return false; } }
        /// <summary>
        /// Reacts only to a hide request, which closes the panel with a tween. Show requests are
        /// ignored.
        /// </summary>
        void IExternalLinkView.Show(bool param)
        {
            if (!param)
            {
                ShowPannel(false);
            }
        }

        public void CreateLink()
        {
            if (contains_external_links)
                ExternalLinksManager.AddLink(this);
        }

        public void DestroyLink()
        {
            if (contains_external_links)
                ExternalLinksManager.DeleteLink(this);
        }
    }
}
