/*
 * Shows the player's crystal count in one or more texts and counts it up or down one step at a
 * time when AppManager raises CrystalsAquired. The count starts from the saved "Crystals"
 * preference and is reread each time the object is enabled. Changes raised while the object is
 * inactive are not animated; it shows whatever the preference holds on the next enable. Each step
 * updates every text and gives the container a short scale pop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Utilities.Transitions;

namespace Interfaces.Crystals
{
    public class CrystalUI : MonoBehaviour
    {
        #region FIELDS
        [Header("UI")]
        [SerializeField] private Transform textsContainer;
        [SerializeField] private TextMeshProUGUI[] texts;

        private int currentAmount;
        private Vector3 originalScale;
        #endregion

        #region FIELDS
        [Header("TWEAKS")]
        [SerializeField] private float scaleFactor = 1.2f;
        [SerializeField] private float scaleTime = 0.2f;
        [SerializeField] private float aquireTime = 0.4f;
        #endregion

        #region VIRTUAL_METHODS
        void Awake()
        {
            // The event is static, so OnDestroy removes the handler to stop a destroyed object
            // from being called.
            App.AppManager.CrystalsAquired += CrystalsAquired;
            currentAmount = PlayerPrefs.GetInt("Crystals", 0);
            originalScale = textsContainer.localScale;
        }
        void OnDestroy()
        {
            App.AppManager.CrystalsAquired -= CrystalsAquired;
        }
        void OnEnable()
        {
            currentAmount = PlayerPrefs.GetInt("Crystals", 0);
            UpdateTexts();
        }
        #endregion
        #region CUSTOM_METHODS
        private void CrystalsAquired(float amount)
        {
            // Unity cannot start a coroutine on an inactive object, hence the check. An amount of
            // 0 does nothing, and events that overlap run side by side on the same counter.
            if (gameObject.activeInHierarchy)
            {
                if (amount > 0)
                {
                    StartCoroutine(CrystalsPositive(amount));
                }
                else if (amount < 0)
                {
                    StartCoroutine(CrystalsNegative(amount));
                }
            }
        }
        private IEnumerator CrystalsPositive(float amount)
        {
            // Each crystal gained takes aquireTime: 3 crystals at 0.4 s take 1.2 s. A fractional
            // amount rounds up, since 2.5 runs i = 0, 1, 2.
            for (int i = 0; i < amount; i++)
            {
                currentAmount++;
                UpdateTexts();
                // The container jumps to the enlarged scale and is eased back to originalScale
                // over scaleTime.
                textsContainer.localScale = originalScale * scaleFactor;
                Transition.Scale(textsContainer, originalScale, scaleTime);
                yield return new WaitForSeconds(aquireTime);
            }
        }
        private IEnumerator CrystalsNegative(float amount)
        {
            for (int i = 0; i < Mathf.Abs(amount); i++)
            {
                currentAmount--;
                UpdateTexts();
                textsContainer.localScale = originalScale * scaleFactor;
                Transition.Scale(textsContainer, originalScale, scaleTime);
                // A loss shares aquireTime as a total: -4 at 0.4 s waits 0.1 s per step.
                yield return new WaitForSeconds((aquireTime / Mathf.Abs(amount)));
            }
        }
        private void UpdateTexts()
        {
            foreach (TextMeshProUGUI item in texts)
            {
                item.text = currentAmount.ToString();
            }
        }
        #endregion
    }
}
