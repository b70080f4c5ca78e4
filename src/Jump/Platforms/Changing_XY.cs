/*
 * Shifts every Changing_XY platform vertically by yAmount when the player lands on any of them.
 * The direction alternates, so each platform swings between two heights. All instances share a
 * static event, subscribed in Start and removed in OnDestroy.
 */
using UnityEngine;
using Audio;
using Utilities.Transitions;

namespace Jump.Platforms
{
    public class Changing_XY : Platform
    {
        #region - Events -

        public delegate void BasicEvent();

        public static event BasicEvent ChangePositionY_Event;

        #endregion
        #region - Variables -
        [SerializeField] private bool startUp; private bool toggle;

        [Header("MOVING")]
        [SerializeField] private float yAmount = 5f;
        #endregion
        #region - Methods -

        void Start()
        {
            // Negating yAmount here makes the first move go down instead of up.
            if (!startUp) yAmount = -yAmount;
            ChangePositionY_Event += ChangePositionY;
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            ChangePositionY_Event -= ChangePositionY;
        }

        private void OnCollisionEnter(Collision collision)
        {
            if (collision.gameObject.tag == "Player")
            {
                AudioPool.Instance.PlayJumpAudio(JumpAudio.PlatformChange);
                ChangePositionY_Event();
            }
        }

        private void ChangePositionY()
        {
            // toggle starts false, so the first call adds yAmount and the next subtracts it. With
            // yAmount 5 from y 0, the platform goes to 5, then back to 0.
            var y = toggle ? transform.position.y - yAmount : transform.position.y + yAmount;
            toggle = !toggle;
            transform.position = new Vector3(transform.position.x, y, transform.position.z);
        }
        #endregion
    }
}
