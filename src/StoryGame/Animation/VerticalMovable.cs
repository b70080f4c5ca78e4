/*
 * While the element is active, moves its sprite up or down with the Vertical input axis every
 * frame and keeps it between a top and a bottom limit transform.
 */
using UnityEngine;

namespace StoryGame.Animation
{
    public class VerticalMovable : AnimationElement
    {
        [Header("REFERENCES"), SerializeField] Transform topLimit;
        [SerializeField] Transform bottomLimit;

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
            float moveInput = Input.GetAxis("Vertical");

            // Translate works in the sprite's local space. Input -1 with strength 5 at 50 fps
            // moves it 0.1 units down per frame.
            spriteRenderer.transform.Translate(Vector2.up * moveInput * movementStrength * Time.deltaTime);


            // Crossing a limit snaps the whole position to that limit's transform, x and z
            // included.
            if (spriteRenderer.transform.position.y > topLimit.position.y)
            {
                spriteRenderer.transform.position = topLimit.position;
            }
            else if (spriteRenderer.transform.position.y < bottomLimit.position.y)
            {
                spriteRenderer.transform.position = bottomLimit.position;
            }

        }
    }
}
