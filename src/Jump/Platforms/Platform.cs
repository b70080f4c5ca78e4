/*
 * Base behaviour for every platform type. It caches the first child collider and listens for
 * PlayerLost to run Disable. Each frame, while the blocks manager has not returned, it activates
 * the platform once it drops below the activation trigger, and destroys it once deathPosition
 * falls below the destruction trigger. Subclasses override Begin for activation work and Disable
 * for extra shutdown, calling the base Disable.
 */
using UnityEngine;
using Jump.Player;
using Utilities.Inspector;

namespace Jump.Platforms
{
    public abstract class Platform : MonoBehaviour
    {
        #region - Variables -

        [Header("STATES")]
        [SerializeField] private bool enabled;
        [SerializeField] protected bool disabled;
        
        [Header("REFERENCES")]
        [SerializeField] private Transform deathPosition;


        protected Collider collider;
        #endregion
        #region - Methods -
        protected virtual void Awake()
        {
            collider = GetComponentInChildren<Collider>();
            PlayerController.PlayerLost += Disable;
        }

        protected virtual void OnDestroy()
        {
            PlayerController.PlayerLost -= Disable;
        }
        protected virtual void Update()
        {
            if(!JumpGame.Instance.platformBlocksManager.returned)
            {
                // enabled latches true, so Begin runs only once per platform.
                if (!enabled)
                {
                    if (transform.position.y < JumpGame.Instance.activationTrigger.position.y)
                    {
                        enabled = true;
                        Begin();
                    }
                }

                if (deathPosition.position.y < JumpGame.Instance.destructionTrigger.position.y)
                {
                    Destroy(gameObject);
                }
            }
           
        }

        protected virtual void Begin(){ }

        protected virtual void Disable()
        {
            disabled = true;
            if (collider != null) collider.enabled = false;
        }
        #endregion
    }
}
