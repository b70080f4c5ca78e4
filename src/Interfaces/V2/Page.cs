/*
 * Base for pages that turn in and out by rotating around the vertical axis. Show sets the page
 * edge-on at 90 degrees, activates it and rotates it to 0 over 0.4 s, while Hide rotates it back
 * to 90 and deactivates it. Both play a page sound and disable the app's event system for the
 * turn, which blocks UI input until the end callback re-enables it and runs the caller's action.
 */
using System;
using UnityEngine;
using Utilities.Transitions;
using Audio;
using App;

namespace Interfaces.V2
{
    public class Page : MonoBehaviour
    {
        public void Appear(float rotation = 0)
        {
            transform.eulerAngles = Vector3.up * rotation;
            gameObject.SetActive(true);
        }
        public void Disappear()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Each holds only the latest callback, so a second Show or Hide before the first ends
        /// replaces the pending action.
        /// </summary>
        Action onShowEnd;
        Action onHideEnd;
        public void Show(Action onEnd = null)
        {
            AudioPool.Instance.PlayInterface(Audio.Interfaces.ChangePage);
            AppManager.Instance.eventSystem.enabled = false;
            Appear(90);
            onShowEnd = onEnd;
            Utilities.Transitions.Transition.Rotate(transform, Vector3.zero, 0.4f, OnShowEnd, false,
                iTween.EaseType.easeInOutQuad);
        }
        void OnShowEnd()
        {
            AppManager.Instance.eventSystem.enabled = true;
            if (onShowEnd != null) onShowEnd();
        }

        public void Hide(Action onEnd = null)
        {
            AudioPool.Instance.PlayInterface(Audio.Interfaces.ChangePage);
            AppManager.Instance.eventSystem.enabled = false;
            onHideEnd = onEnd;
            Utilities.Transitions.Transition.Rotate(transform, Vector3.up * 90, 0.4f, OnHideEnd, false,
                iTween.EaseType.easeInOutQuad);
        }
        void OnHideEnd()
        {
            AppManager.Instance.eventSystem.enabled = true;
            // The page is deactivated before the caller's action runs, so that action already sees
            // it inactive.
            Disappear();
            if (onHideEnd != null) onHideEnd();
        }
    }
}
