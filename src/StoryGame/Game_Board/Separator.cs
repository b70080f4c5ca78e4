/*
 * A draggable barrier that moves only along x while the mouse holds it. Awake locks both
 * rigidbodies, shifts the separator one unit left or right at random and, in the tutorial, shows
 * the hand helper. OnMouseDown records the cursor's screen offset and frees x. FixedUpdate then
 * pushes the main rigidbody toward the cursor and moves the secondary one with it, and OnMouseUp
 * locks both again. Every frame, Update clamps x between the two limit transforms.
 */
using UnityEngine;
using Audio;
using Game.Tutorial;
using StoryGame.Management;

namespace StoryGame.Game_Board
{
    public class Separator : MonoBehaviour
    {
        [Header("LIMITS")]
        [SerializeField] private Transform leftLimit;
        [SerializeField] private Transform rightLimit;

        [Header("RIGIDBODIES")]
        [SerializeField] private Rigidbody mainRigidbody;
        [SerializeField] private Rigidbody secondaryRigidbody;
        /// <summary>
        /// Screen-space x gap between the separator and the cursor at click time, so the separator
        /// keeps that gap instead of jumping under the cursor.
        /// </summary>
        private float offset;

        [Header("STATES")]
        [SerializeField] private bool clicked;
        /// <summary>
        /// Makes the tutorial hand helper hide only on the first movement.
        /// </summary>
        private bool tutorialSeparatorUsed = false;

        [Header("TWEAKS")]
        [SerializeField] private float movementForce = 1.0f;
        [SerializeField] private float followThreshold = 0.1f;

        private void Awake()
        {
            Block();
            PositionSeparator();
            if(Game.GameManager.Instance.PlayingTutorial)
                TutorialManager.Instance.storyTutorial.ShowHandHelper();
        }

        private void OnMouseDown()
        {
            clicked = true;
            AudioPool.Instance.PlayStoryAudio(StoryAudio.Separator);
            offset = StoryManager.Instance.mainCamera.WorldToScreenPoint(transform.position).x - Input.mousePosition.x;
            Release();
        }

        private void Update()
        {
            FixPosition();
        }

        private void FixedUpdate()
        {
            if(clicked)
            {
                Vector2 currentPos = StoryManager.Instance.mainCamera.WorldToScreenPoint(transform.position);
                // The target is the cursor x plus offset, in pixels; direction is -1 when that
                // target lies left of the separator.
                int direction = ((Input.mousePosition.x + offset) < currentPos.x) ? (-1) : 1;
                float distance = Mathf.Abs(Input.mousePosition.x + offset - currentPos.x);
                // Grows with the pixel distance: at 40 px with movementForce 1 and a 0.02 s
                // physics step, the velocity changes by 0.8 in that step, whatever the mass.
                float force = distance * movementForce;

                if(distance > followThreshold)
                {
                    mainRigidbody.AddForce((direction < 0 ? Vector3.left : Vector3.right)*force * Time.deltaTime, ForceMode.VelocityChange);
                    // Moves the secondary rigidbody onto the main one's position.
                    secondaryRigidbody.gameObject.transform.position = mainRigidbody.gameObject.transform.position;
                    if(Game.GameManager.Instance.PlayingTutorial)
                    {
                        TutorialSeparatorUsed();
                    }
                }
                else
                {
                    // Within followThreshold pixels, both bodies are stopped instead of pushed.
                    mainRigidbody.velocity = Vector3.zero;
                    secondaryRigidbody.velocity = Vector3.zero;
                }
            }
        }

        /// <summary>
        /// Runs every frame, even while locked: with limits at x = -3 and 3, an x of 3.4 is set
        /// back to 3, and the secondary body is moved to match.
        /// </summary>
        private void FixPosition()
        {
            Vector3 position = transform.position;
            position.x = Mathf.Clamp(transform.position.x, leftLimit.position.x, rightLimit.position.x);
            transform.position = position;
            secondaryRigidbody.transform.position = transform.position; 
        }

        private void TutorialSeparatorUsed()
        {
            if(!tutorialSeparatorUsed)
            {
                tutorialSeparatorUsed = true;
                TutorialManager.Instance.storyTutorial.HideHandHelper();
            }
        }

        private void OnMouseUp()
        {
            if(clicked)
            {
                Stop();
            }
        }

        private void Stop()
        {
            clicked = false;
            Block();
        }

        private void PositionSeparator()
        {
            // Range(1, 100) gives 1 to 99, so 1 to 49 (49 of 99 values) move the separator right
            // and 50 to 99 move it left.
            transform.position += (Random.Range(1, 100) < 50 ? Vector3.right : Vector3.left);
        }

        private void Block()
        {
            // All axes and rotation are frozen, so the separator cannot move until it is clicked.
            mainRigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
            secondaryRigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
        }

        private void Release()
        {
            // Only x is left free, so the forces from FixedUpdate can move the separator only
            // sideways.
            mainRigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
            secondaryRigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
        }
    }
}
