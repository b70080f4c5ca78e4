/*
 * Moves every Changing_X platform to a random horizontal spot inside the camera view when the
 * player lands on any one of them. Each instance subscribes ChangePositionX to a shared static
 * event in Start and removes it in OnDestroy. One collision fires the event, which relocates all
 * live instances at once.
 */
using UnityEngine;
using Audio;
using Utilities.Transitions;

namespace Jump.Platforms
{
    public class Changing_X : Platform
    {
        #region - Events -

        public delegate void BasicEvent();

        public static event BasicEvent ChangePositionX_Event;

        #endregion
        #region - Variables -
        private Camera camera;

        [Header("MOVING")]
        [SerializeField] private float xOffset = 1f;

        #endregion
        #region - Methods -

        protected void Start()
        {
            camera = JumpGame.Instance.mainCamera;
            ChangePositionX_Event += ChangePositionX;
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            ChangePositionX_Event -= ChangePositionX;
        }

        private void OnCollisionEnter(Collision collision)
        {
            if(collision.gameObject.tag == "Player")
            {
                AudioPool.Instance.PlayJumpAudio(JumpAudio.PlatformChange);
                ChangePositionX_Event();
            }
        }

        public void ChangePositionX()
        {
            // Screen pixels 0 and Screen.width are mapped to world x and pulled inward by xOffset.
            // For example, edges at -3 and 3 with xOffset 1 give a range of -2 to 2. Only x
            // changes.
            var min = camera.ScreenToWorldPoint(new Vector3(0, 0, 0)).x + xOffset;
            var max = camera.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x - xOffset;

            transform.position = new Vector3(Random.Range(min, max), transform.position.y, transform.position.z);
        }
        #endregion
    }
}
