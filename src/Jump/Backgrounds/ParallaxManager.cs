/*
 * Singleton holding the shared references the parallax pieces read: the transform whose vertical
 * movement drives scrolling and the death trigger that elements recycle below. ChangePhase stores
 * the new phase and raises the static PhaseChanged event, which ParallaxBlock listens to.
 */
using UnityEngine;
using Utilities.Inspector;

namespace Jump.Backgrounds
{

    public class ParallaxManager : MonoBehaviour
    {
        /* VARIABLES */
        private static ParallaxManager instance;

        [Header("PHASE")]
        [ReadOnly] [SerializeField] private ParallaxPhases currentPhase;

        [Header("REFERENCES")]
        [SerializeField] public Transform relativeObject;
        [SerializeField] public Transform deathTrigger;

        public delegate void phaseChanged(ParallaxPhases newPhase);
        public static phaseChanged PhaseChanged;

        /* PROPERTIES */
        public static ParallaxManager Instance
        {
            get
            {
                return instance;
            }
        }
        [SerializeField]
        public Vector3 TopPosition
        {
            get
            {
                // Read on demand from JumpGame's current top platform block, so it follows the
                // blocks as they change.
                return JumpGame.Instance.platformBlocksManager.TopBlock.gameObject.transform.position;
            }
        }

        /* METHODS */
        void Awake()
        {
            instance = this;
        }

        public void ChangePhase(ParallaxPhases newPhase)
        {
            currentPhase = newPhase;
            // The check is needed because invoking a delegate with no subscribers throws.
            if (PhaseChanged != null)
            {
                PhaseChanged(newPhase);
            }
        }
    }
}
