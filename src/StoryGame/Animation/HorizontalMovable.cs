/*
 * While the element is active, moves its sprite left or right with the Horizontal input axis every
 * frame and keeps it between two limit transforms.
 */
using UnityEngine;

namespace StoryGame.Animation
{
    public class HorizontalMovable : AnimationElement
    {
        [Header("REFERENCES"), SerializeField] Transform leftLimit;
        [SerializeField] Transform rightLimit;

        [Header("TWEAKS"), SerializeField] float movementStrength = 5f;

        // ---------- MOVEMENT ---------- \\
        private void Update()
        {
            if (isActive)
            {
                MoveElement();
            }
        }

        void MoveElement()
        {
            float moveInput = Input.GetAxis("Horizontal");

            // Translate works in the sprite's local space. Input 1 with strength 5 at 60 fps moves
            // about 0.083 units per frame.
            spriteRenderer.transform.Translate(Vector2.right * moveInput * movementStrength * Time.deltaTime);

            // Crossing a limit snaps the whole position to that limit's transform, y and z
            // included.
            if (spriteRenderer.transform.position.x < leftLimit.position.x)
            {
                spriteRenderer.transform.position = leftLimit.position;
            }
            else if (spriteRenderer.transform.position.x > rightLimit.position.x)
            {
                spriteRenderer.transform.position = rightLimit.position;
            }

        }
    }
}
