/*
 * Shows a full-screen loading overlay and keeps it up for at least a minimum time. The overlay
 * shows either the Leo or the Leonor figure, depending on GameManager's player. StartLoading turns
 * the overlay on and disables input through AppManager's EventSystem. EndLoading waits out any
 * remaining minimum time, fades the overlay out, turns input back on and then runs the caller's
 * action. Both calls are static and go through the single instance, so a LoadingScreen must have
 * woken before either is used.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using Utilities.Inspector;
using Utilities.Transitions;
using Game;
using App;

namespace Loading
{
    public class LoadingScreen : MonoBehaviour
    {
        private static LoadingScreen instance;

        [Header("TWEAKS")]
        [SerializeField] float minimumLoadingTime = 1.5f;
        [Header("STATES")]
        [SerializeField] LoadingState state = LoadingState.OFF;
        [Header("UI")]
        [SerializeField] CanvasGroup canvasGroup;
        [Header("ANIMATION")]
        [SerializeField] GameObject leo;
        [SerializeField] GameObject leonor;

        Action endAction;
        float startLoadingTime;


        void Awake()
        {
            instance = this;
        }

        public static void StartLoading()
        {
            if (instance.state == LoadingState.OFF)
            {
                instance.startLoadingTime = Time.time;

                instance.leo.SetActive(false);
                instance.leonor.SetActive(false);

                // Only the exact string "Leo" shows Leo. Any other value, including null, shows
                // Leonor.
                switch (GameManager.Instance.player)
                {
                    case "Leo":
                        instance.leo.SetActive(true);
                        break;
                    default:
                        instance.leonor.SetActive(true);
                        break;
                }

                // Input stays off until the fade-out callback in EndLoading_Coroutine.
                AppManager.Instance.eventSystem.enabled = false;

                instance.state = LoadingState.ON;
                instance.canvasGroup.gameObject.SetActive(true);
                Transition.FadeInCanvasGroup(instance.canvasGroup, 0.1f, true);
            }
        }

        public static void EndLoading(Action endAction)
        {
            if(instance.state == LoadingState.ON)
            {
                instance.StartCoroutine(instance.EndLoading_Coroutine(endAction));
            }
            else
            {
                // With no loading screen showing, the action runs at once, and a null action is
                // skipped.
                endAction?.Invoke();
            }
        }

        IEnumerator EndLoading_Coroutine(Action endAction)
        { 
            // Example: loading starts at t = 10 and EndLoading is called at t = 10.4, so with a
            // 1.5 s minimum the coroutine keeps polling frame by frame until t = 11.5.
            while(Time.time - startLoadingTime < minimumLoadingTime)
            {
                yield return new WaitForEndOfFrame();
            }

            // The state returns to OFF before the fade. An EndLoading call made during the fade
            // therefore runs its action at once.
            state = LoadingState.OFF;
            Transition.FadeOutCanvasGroup(canvasGroup, 0.1f, true, delegate
            {
                AppManager.Instance.eventSystem.enabled = true;
                canvasGroup.gameObject.SetActive(false);

                // The caller's action runs last, after input is back on and the overlay is
                // inactive.
                endAction?.Invoke();
            });
        }
    }
}
