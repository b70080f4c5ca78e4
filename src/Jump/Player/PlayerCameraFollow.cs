using UnityEngine;

namespace Jump.Player
{
    /// <summary>
    /// Moves the camera only upward: it follows once the player rises above the top reference, and
    /// never follows the player back down.
    /// </summary>
    public class PlayerCameraFollow : MonoBehaviour
    {
        //CONSTRUCTION
        private Transform player;
        private new Transform camera;

        /*Follow references are used to keep track of the player for following 
         * once it reaches the top limit, the follow script will only copy the 
         * player movement on the Y plane and set it on the initial reference 
         * container so it can follow the Y axis, while keeping the X axis 
         * stationary.
         */
        private Transform topReference;
        private Transform initialReference;

        private bool portaled;
        private bool enableFollow = true;
        private Vector3 portalPosition;

        //CAMERA REFERENCE POINTS
        [Header("TWEAKS")]
        [SerializeField]
        private float followSpeed = 0.25f;
        [SerializeField]
        private float speedFollowChangeOffest = 8;

        //INTERNAL VARIABLES
        private float topOffset;
        private float referenceSpace;

        /// <summary>
        /// Start runs after every Awake, so JumpGame.Instance and its references are expected to be
        /// set by then.
        /// </summary>
        private void Start()
        {
            //Get the player's reference
            player = transform;

            //Get the main camera
            camera = JumpGame.Instance.mainCamera.transform;

            //Get the follow limits
            topReference = JumpGame.Instance.playerCameraTopLimit;
            initialReference = JumpGame.Instance.startFollowCameraPosition;

            //Get the follow offset between the camera position and the top limit
            topOffset = (camera.transform.position.y - topReference.position.y);
        }

        private void Update()
        {
            if (enableFollow)
            {
                //Determine that the actual position of the player is higher than the maximum height determined by the desination point
                if (player.position.y >= topReference.position.y)
                {
                    //Set the destination position to the actual position of the player
                    topReference.position = player.position;

                    //Determine that the player passed the initial following reference
                    if (player.position.y >= initialReference.position.y)
                    {
                        //Follow the destination position
                        FollowObject(topReference, topOffset);
                    }
                }
            }
        }

        /// <summary>
        /// Follow strength rises from followSpeed up to 1 over speedFollowChangeOffest units above
        /// the initial reference. Example: with the defaults 0.25 and 8, a target 4 units up gives
        /// 0.5, and 8 or more gives 1, which snaps the camera.
        /// </summary>
        private void FollowObject(Transform target, float offset)
        {
            //Find on what percentage of the initial following reference is the player's object position. Ex: 50%
            var lerpPosition = Mathf.InverseLerp(initialReference.position.y, initialReference.position.y + speedFollowChangeOffest, target.position.y);

            //Caps between the initial follow strength and the maximum, using the percentage found before
            var followStrength = Mathf.Clamp(lerpPosition, followSpeed, 1f);

            //Follow the target vertically
            var newPos = Mathf.Lerp(camera.transform.position.y, target.position.y + offset, followStrength);
            // Only Y changes, so the camera's X and Z stay where the scene put them.
            camera.transform.position = new Vector3(camera.transform.position.x, newPos, camera.transform.position.z);
        }

        public void StopFollowing()
        {
            enableFollow = false;
        }
    }
}
