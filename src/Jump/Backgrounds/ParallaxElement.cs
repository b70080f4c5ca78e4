/*
 * Wraps one SpriteRenderer in a parallax column. It reports the rendered height and top edge from
 * world-space bounds, takes a write-only sprite and sorting order, and moves or stacks the object.
 * ParallaxBlock uses these to lay out, scroll and recycle elements.
 */
using UnityEngine;

namespace Jump.Backgrounds
{
    public class ParallaxElement : MonoBehaviour
    {
        [Header("PARTS")]
        [SerializeField] private SpriteRenderer spriteRenderer;

        public float Height
        {
            get
            {
                return spriteRenderer.bounds.size.y;
            }
        }

        public float TopY
        {
            get
            {
                return spriteRenderer.bounds.max.y;
            }
        }

        public Sprite Sprite
        {
            set
            {
                spriteRenderer.sprite = value;
            }
        }

        public int Layer
        {
            set
            {
                spriteRenderer.sortingOrder = value;
            }
        }

        public void MoveElement(float amount)
        {
            // Translate works in local space by default, so the move follows the object's own up
            // axis.
            transform.Translate(0, amount, 0);
        }

        public void SetPositionOver(ParallaxElement underElement)
        {
            // Places this pivot one under-element height above the other pivot, regardless of this
            // element's own height.
            transform.position = underElement.transform.position + (Vector3.up * underElement.Height);
        }
    }
}
