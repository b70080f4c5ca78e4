/*
 * Hands out random background sprites for the jump scene by section: start, middle, pre-end and
 * end. Initialize chooses the Backgrounds entry for a type. Awake adds this instance's pickers to
 * four static delegates, so other code can ask for a sprite without a reference, and OnDestroy
 * removes them. Initialize must run before any delegate is invoked, because the pickers read
 * currentPool.
 */
using UnityEngine;
using Utilities.Inspector;


namespace Jump.Backgrounds
{
    public class BackgroundsPool : MonoBehaviour
    {
        [Header("TYPE")]
        [SerializeField] private BackgroundType backgroundType;

        [Header("BACKGROUNDS")]
        [SerializeField] private Backgrounds[] backgrounds;
        /// <summary>
        /// Null until Initialize runs.
        /// </summary>
        private Backgrounds currentPool;

        /// <summary>
        /// Each static delegate can hold several pickers; invoking one returns only the last
        /// subscriber's sprite.
        /// </summary>
        public static BasicDelegates.VoidDelegate_Sprite GetStartBackground;
        public static BasicDelegates.VoidDelegate_Sprite GetMiddleBackground;
        public static BasicDelegates.VoidDelegate_Sprite GetPre_EndBackground;
        public static BasicDelegates.VoidDelegate_Sprite GetEndBackground;

        public void Initialize(BackgroundType backgroundType)
        {
            this.backgroundType = backgroundType;
            currentPool = GetCurrentBackgroundPool();
        }
        void Awake()
        {
            GetStartBackground += StartBackground;
            GetMiddleBackground += MiddleBackground;
            GetPre_EndBackground += Pre_EndBackground;
            GetEndBackground += EndBackground;
        }

        private void OnDestroy()
        {
            GetStartBackground -= StartBackground;
            GetMiddleBackground -= MiddleBackground;
            GetPre_EndBackground -= Pre_EndBackground;
            GetEndBackground -= EndBackground;
        }

        Sprite StartBackground()
        {
            // The int overload of Random.Range excludes the maximum, so 3 sprites give index 0, 1
            // or 2; an empty array leaves even index 0 out of range.
            return currentPool.startBackgrounds[Random.Range(0, currentPool.startBackgrounds.Length)];
        }
        Sprite MiddleBackground()
        {
            return currentPool.middleBackgrounds[Random.Range(0, currentPool.middleBackgrounds.Length)];
        }
        Sprite Pre_EndBackground()
        {
            return currentPool.pre_EndBackgrounds[Random.Range(0, currentPool.pre_EndBackgrounds.Length)];
        }
        Sprite EndBackground()
        {
            return currentPool.endBackgrounds[Random.Range(0, currentPool.endBackgrounds.Length)];
        }
        
        public Backgrounds GetCurrentBackgroundPool()
        {
            // Returns the first entry whose type matches. With no match it falls back to
            // backgrounds[0], so the array needs at least one entry.
            for (int i = 0; i < backgrounds.Length; i++)
            {
                if (backgrounds[i].type == backgroundType)
                {
                    return backgrounds[i];
                }
            }
            return backgrounds[0];
        }
    }
}
