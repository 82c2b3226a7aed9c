/*
 * Wraps one chest's animator and effects. Show stores five callbacks and starts the opening
 * animation, while Open and Close fire the triggers for each further card and for closing. The
 * public On... methods either toggle an effect object or run the matching stored callback when it
 * is set. Both effect objects start hidden in Awake.
 */
using UnityEngine;
using System;

namespace ChestShow
{
    public class ChestController : MonoBehaviour
    {
        public ChestID id;

        public Animator animator;

        public GameObject effectShow;

        public GameObject effectStar;

        /// <summary>
        /// The callbacks stay null until Show runs, and each On... method checks for null, so a
        /// hook firing before Show does nothing.
        /// </summary>
        private Action onActivateLight;

        private Action onInactivateLight;
        private Action onActivateCard;
        private Action onShowFinished;
        private Action onCloseFinished;

        private void Awake()
        {
            // Both effect objects must be assigned, since Awake hides them without a null check;
            // they reappear only through the activate hooks.
            effectShow.SetActive(false);
            effectStar.SetActive(false);
        }


        /// <summary>
        /// Must run before the callback-forwarding hooks do anything; calling it again replaces all
        /// five callbacks.
        /// </summary>
        public void Show(Action onActivateLight, Action onInactivateLight, Action onActivateCard, Action onShowFinished, Action onCloseFinished)
        {
            this.onActivateLight = onActivateLight;
            this.onInactivateLight = onInactivateLight;
            this.onActivateCard = onActivateCard;
            this.onShowFinished = onShowFinished;
            this.onCloseFinished = onCloseFinished;

            animator.SetTrigger("Open");
        }

        public void Open()
        {
            animator.SetTrigger("OpenOnce");
        }

        public void Close()
        {
            animator.SetTrigger("Close");
        }

        public void OnActivateLight()
        {
            if (onActivateLight != null)
            {
                onActivateLight();
            }
        }

        public void OnInactivateLight()
        {
            if (onInactivateLight != null)
            {
                onInactivateLight();
            }
        }
        public void OnActivateShowEffect()
        {
            effectShow.SetActive(true);
        }

        public void OnActivateStarEffect()
        {
            effectStar.SetActive(true);
        }
        public void OnInactivateStarEffect()
        {
            effectStar.SetActive(false);
        }

        public void OnActivateCard()
        {
            if(onActivateCard != null)
            {
                onActivateCard();
            }
        }
        public void OnShowFinished()
        {
            if (onShowFinished != null)
            {
                onShowFinished();
            }
        }

        public void OnCloseFinished()
        {
            if(onCloseFinished != null)
            {
                onCloseFinished();
            }
        }
    }
}
