/*
 * Turns on its GameObject, activates the first part of its elements in proportion to story
 * progress, and initialises the rest as faded.
 */
using UnityEngine;

namespace StoryGame.Animation
{
    [System.Serializable]
    public class AnimationElementsPool : MonoBehaviour
    {
        [SerializeField] public string name;
        [SerializeField] public AnimationElement[] elements;

        // ---------- ACTIVATIONS ---------- \\
        void Reset()
        {
            // Reset copies the GameObject name into name, which AnimationBoard matches against a
            // story name.
            name = gameObject.name;
            elements = GetComponentsInChildren<AnimationElement>();
        }

        public void ActivateElements(int currentSegment, int maxSegments)
        {
            gameObject.SetActive(true);

            // allowed = currentSegment / (maxSegments - 1) * elements.Length, truncated. For
            // example, segment 2 of 5 with 4 elements gives 2/4*4 = 2, so elements 0 and 1
            // activate. On the last segment all elements activate.
            int allowed = (int)((float)currentSegment / (maxSegments - 1) * elements.Length);
            Debug.Log("Allowed elements: " + allowed);

            for (int i = 0; i < elements.Length; i++)
            {
                if (i < allowed)
                {
                    elements[i].Initialize(true);
                }
                else
                {
                    elements[i].Initialize(false);
                }
            }
        }
    }
}
