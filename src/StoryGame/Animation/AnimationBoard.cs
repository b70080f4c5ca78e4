/*
 * Picks the animation pool whose name matches the story's name and has it activate a share of its
 * elements in proportion to the saved segment within that story.
 */
using UnityEngine;
using StoryGame.Management;

namespace StoryGame.Animation
{
    public class AnimationBoard : MonoBehaviour
    {
        [Header("POOLS"), SerializeField] AnimationElementsPool[] pools;
        void Reset()
        {
            // Reset runs in the editor, and including inactive children lets pools that start
            // disabled be found.
            pools = GetComponentsInChildren<AnimationElementsPool>(true);
        }

        public void SetAnimationBoard(Data.Story story)
        {
            SelectPool(story.name).ActivateElements(
                StorySave.SaveState.currentSegment,
                story.segments.Count
            );
        }

        AnimationElementsPool SelectPool(string bookName)
        {
            for(int i = 0; i < pools.Length; i++)
            {
                if(pools[i].name == bookName)
                {
                    return pools[i];
                }
            }

            // With no name match, the first pool is used.
            return pools[0];
        }

    }
}
