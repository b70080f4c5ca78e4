using System;
using UnityEngine;
using UnityEngine.UI;

namespace Utilities.Transitions
{
    /// <summary>
    /// Every tween takes the time in seconds; the bool after it ignores Time.timeScale (menus that
    /// fade while the game is paused). Callbacks run once, when the tween ends.
    /// </summary>
    public static class Transition
    {
        #region FIELDS
        private const float DEFAULT_FADE_TIME = 0.4f;
        private const iTween.EaseType DEFAULT_EASE = iTween.EaseType.easeInOutQuad;
        #endregion

        #region CANVAS_GROUPS
        /// <summary>
        /// Fades the group's alpha from its current value up to 1; the group takes taps again.
        /// </summary>
        public static void FadeInCanvasGroup(this CanvasGroup canvasGroup, float time = DEFAULT_FADE_TIME, bool ignoreTimeScale = false, Action callback = null)
        {
            FadeCanvasGroup(canvasGroup, 1f, time, ignoreTimeScale, callback);
        }

        /// <summary>
        /// Fades the group's alpha from its current value down to 0; the group stops taking taps.
        /// </summary>
        public static void FadeOutCanvasGroup(this CanvasGroup canvasGroup, float time = DEFAULT_FADE_TIME, bool ignoreTimeScale = false, Action callback = null)
        {
            FadeCanvasGroup(canvasGroup, 0f, time, ignoreTimeScale, callback);
        }

        private static void FadeCanvasGroup(CanvasGroup canvasGroup, float targetAlpha, float time, bool ignoreTimeScale, Action callback)
        {
            float startAlpha = canvasGroup.alpha;
            // A group faded out stops taking taps at once; one faded in takes them again.
            canvasGroup.interactable = targetAlpha > 0;
            iTween.Run(canvasGroup.gameObject, time, 0, DEFAULT_EASE, ignoreTimeScale,
                (value) => { canvasGroup.alpha = Mathf.Lerp(startAlpha, targetAlpha, value); }, callback);
        }
        #endregion

        #region SPRITES
        /// <summary>
        /// Fades the renderer's colour alpha from its current value to alpha, keeping its tint.
        /// </summary>
        public static void FadeSpriteRenderer(SpriteRenderer spriteRenderer, float alpha, float time, bool ignoreTimeScale, iTween.EaseType easeType = DEFAULT_EASE, Action callback = null)
        {
            Color startColor = spriteRenderer.color;
            iTween.Run(spriteRenderer.gameObject, time, 0, easeType, ignoreTimeScale,
                (value) => { spriteRenderer.color = new Color(startColor.r, startColor.g, startColor.b, Mathf.Lerp(startColor.a, alpha, value)); }, callback);
        }
        #endregion

        #region TRANSFORMS
        /// <summary>
        /// Moves in world space from one point to the other, starting after delay seconds.
        /// </summary>
        public static void MoveBetweenPoints(Transform transform, Vector3 from, Vector3 to, float time, float delay = 0, iTween.EaseType easeType = DEFAULT_EASE, Action callback = null)
        {
            iTween.Run(transform.gameObject, time, delay, easeType, false,
                (value) => { transform.position = Vector3.Lerp(from, to, value); }, callback);
        }

        /// <summary>
        /// Moves in the parent's space from one point to the other, starting after delay seconds.
        /// </summary>
        public static void MoveBetweenPointsLocal(Transform transform, Vector3 from, Vector3 to, float time, float delay, iTween.EaseType easeType)
        {
            iTween.Run(transform.gameObject, time, delay, easeType, false,
                (value) => { transform.localPosition = Vector3.Lerp(from, to, value); }, null);
        }

        /// <summary>
        /// Scales from the current local scale to scale.
        /// </summary>
        public static void Scale(Transform transform, Vector3 scale, float time, bool ignoreTimeScale = false, iTween.EaseType easeType = DEFAULT_EASE)
        {
            Vector3 startScale = transform.localScale;
            iTween.Run(transform.gameObject, time, 0, easeType, ignoreTimeScale,
                (value) => { transform.localScale = Vector3.Lerp(startScale, scale, value); }, null);
        }

        /// <summary>
        /// Turns from the current world euler angles to eulerAngles, each axis the short way round.
        /// </summary>
        public static void Rotate(Transform transform, Vector3 eulerAngles, float time, Action callback, bool ignoreTimeScale, iTween.EaseType easeType)
        {
            Vector3 startAngles = transform.eulerAngles;
            Vector3 turn = new Vector3(ShortTurn(startAngles.x, eulerAngles.x), ShortTurn(startAngles.y, eulerAngles.y), ShortTurn(startAngles.z, eulerAngles.z));
            iTween.Run(transform.gameObject, time, 0, easeType, ignoreTimeScale,
                (value) => { transform.eulerAngles = startAngles + turn * value; }, callback);
        }

        /// <summary>
        /// Signed angle, between -180 and 180, that turns from one angle to the other.
        /// </summary>
        private static float ShortTurn(float from, float to)
        {
            float turn = (to - from) % 360f;
            if (turn > 180f)
            {
                turn -= 360f;
            }
            if (turn < -180f)
            {
                turn += 360f;
            }
            return turn;
        }

        /// <summary>
        /// Switches off every collider in the hierarchy under transform, inactive objects included.
        /// </summary>
        public static void DisableAllColliders(this Transform transform)
        {
            foreach (Collider collider in transform.GetComponentsInChildren<Collider>(true))
            {
                collider.enabled = false;
            }
        }
        #endregion

        #region UI
        /// <summary>
        /// Moves the slider's value from where it is to target.
        /// </summary>
        public static void SliderStep(Slider slider, float target, float time, Action callback, bool ignoreTimeScale, iTween.EaseType easeType)
        {
            float startValue = slider.value;
            iTween.Run(slider.gameObject, time, 0, easeType, ignoreTimeScale,
                (value) => { slider.value = Mathf.Lerp(startValue, target, value); }, callback);
        }
        #endregion
    }
}
