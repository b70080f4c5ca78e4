/*
 * Brain hit zone of a monster. A collider tagged Sphere is passed to the parent StoryMonster's
 * BrainHit. When givesGems is set and the sphere's word matches the monster's word, a smaller,
 * fast-spinning crystal is spawned at this spot.
 */
using StoryGame.Management;
using UnityEngine;
using Utilities.Transitions;

namespace StoryGame.Game_Board.Monster
{
    public class Brain : MonoBehaviour
    {
        StoryMonster monster;

        [Header("TWEAKS"), SerializeField] bool givesGems;
        void Awake()
        {
            // The monster is looked up once, on this object or its parents.
            monster = GetComponentInParent<StoryMonster>();
        }

        void OnTriggerEnter(Collider collider)
        {
            if (collider.gameObject.tag == "Sphere")
            {
                Sphere sphere = collider.gameObject.GetComponent<Sphere>();
                monster.BrainHit(sphere);

                // The word check runs after BrainHit, which may already have deactivated the
                // sphere; its Word is still read.
                if (givesGems && monster.WordIsCorrect(sphere.Word))
                {
                    var crystalPrefab = Game.GameManager.Instance.crystal;
                    var crystal = Instantiate(crystalPrefab, transform.position,
                        crystalPrefab.transform.rotation,
                        StoryManager.Instance.transform);

                    crystal.Initialize(StoryManager.Instance.crystalUI, StoryManager.Instance.mainCamera);
                    // Scaling by 0.85 makes this crystal smaller than the prefab's own size.
                    crystal.transform.localScale *= 0.85f;
                    crystal.SetRotationSpeed(1000f);
                }
            }
        }
    }
}
