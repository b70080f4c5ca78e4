/*
 * Pulls spheres that enter its trigger toward its centre, shrinks them as they get closer, and
 * destroys any that come within killThreshold. Start clears the tracked list and picks a sprite
 * and particle colour from Background.backgroundIndex. OnTriggerEnter adds spheres to the list,
 * FixedUpdate pulls every tracked sphere each physics step, and OnTriggerExit drops a sphere and
 * restores its scale. Destroyed spheres are reported to StorySave, and the secondary music stops
 * whenever the list becomes empty through a kill or an exit.
 */
using System.Collections.Generic;
using UnityEngine;
using StoryGame.Backgrounds; 
using StoryGame.Management;

namespace StoryGame.Game_Board
{
    public class BlackHole : Obstacle
    {
        [SerializeField] private Sprite[] holes;
        [SerializeField] private Color[] particleColors;
        /// <summary>
        /// Spheres currently inside the trigger. Start replaces any serialized contents with an
        /// empty list, so only trigger entries fill it, and entries become null when a sphere is
        /// destroyed elsewhere.
        /// </summary>
        [SerializeField] private List<Sphere> spheres;
        
        private SpriteRenderer spriteRenderer;
        private ParticleSystem particleSystem;

        [Header("OPTIONS")]
        [SerializeField] private float killThreshold = 0.1f;
        [SerializeField] private float attractionForce = 0.5f;
        /// <summary>
        /// Full scale of a sphere far from the hole. ResizeSphere never goes above it, and
        /// OnTriggerExit sets it back on a sphere that leaves.
        /// </summary>
        private float originalSphereSize = 2.0f;

        private void Start()
        {
            spheres = new List<Sphere>();

            spriteRenderer = GetComponentInChildren<SpriteRenderer>();
            particleSystem = GetComponentInChildren<ParticleSystem>();

            // ChooseHole writes to both components, so it has to run after they are fetched.
            ChooseHole(Background.backgroundIndex);
        }

        /// <summary>
        /// The index selects which hole styles are allowed, and one is drawn at random. The chosen
        /// enum value indexes both holes and particleColors, so both arrays need an entry for every
        /// ParticleColors value listed here. Unknown indices fall back to Book.
        /// </summary>
        public void ChooseHole(int index)
        {
            ParticleColors[] options;

            switch(index)
            {
                case 0:
                    options = new ParticleColors[] { ParticleColors.Book };
                    break;
                case 1:
                    options = new ParticleColors[] { ParticleColors.Pink, ParticleColors.Blue, ParticleColors.Pale_Blue, ParticleColors.Violet };
                    break;
                case 2:
                    options = new ParticleColors[] { ParticleColors.Blue, ParticleColors.Pale_Blue, ParticleColors.King_Blue };
                    break;
                case 3:
                    options = new ParticleColors[] { ParticleColors.Blue, ParticleColors.Pale_Blue };
                    break;
                case 4:
                    options = new ParticleColors[] { ParticleColors.Blue, ParticleColors.Pale_Blue };
                    break;
                case 5:
                    options = new ParticleColors[] { ParticleColors.Yellow, ParticleColors.King_Blue, ParticleColors.Violet };
                    break;
                case 6:
                    options = new ParticleColors[] { ParticleColors.Pink };
                    break;
                case 7:
                    options = new ParticleColors[] { ParticleColors.Aqua };
                    break;
                case 8:
                    options = new ParticleColors[] { ParticleColors.Pink };
                    break;
                default: 
                    options = new ParticleColors[] { ParticleColors.Book };
                    break;
            }

            // Random.Range with ints excludes its upper bound, so every option can be drawn: with
            // index 2 it returns 0, 1 or 2. The enum's numeric value, not its position in options,
            // becomes the array index.
            int chosenHole = (int)options[Random.Range(0, options.Length)];

            spriteRenderer.sprite = holes[chosenHole];
            particleSystem.startColor = particleColors[chosenHole];
        }

        private void FixedUpdate()
        {
            AttractSpheres();
        }

        private void AttractSpheres()
        {
            // The index is managed by hand because entries are removed inside the loop, and each
            // removal is followed by i-- so no sphere is skipped.
            for(int i = 0; i < spheres.Count; i++)
            {
                // If the sphere gets eaten, remove it!
                if(spheres[i] == null)
                {
                    spheres.RemoveAt(i);
                    // The next sphere has moved into this slot.
                    i--;
                }
                else
                {
                    ResizeSphere(spheres[i].transform);

                    // Points from the sphere to the hole centre. Its length drives the kill check
                    // below, while the force uses only its direction, so the pull has the same
                    // strength at any range.
                    Vector3 direction = transform.position - spheres[i].transform.position;
                    // The force you need to apply on the sphere to attract it towards a certain position. 
                    spheres[i].rigidbody.AddForceAtPosition(direction.normalized * attractionForce, transform.position, ForceMode.Force);

                    // The check uses the distance measured before this step's force has taken
                    // effect.
                    if(direction.magnitude < killThreshold)
                    {
                        KillSphere(spheres[i], i);
                        // KillSphere removed index i, so step back and revisit that slot.
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Scales linearly with distance: 0 gives 0.8, and 2.5 or more gives originalSphereSize
        /// because InverseLerp clamps. At 1.25 units t is 0.5, so the scale is 0.8 + 0.5 × 1.2 =
        /// 1.4.
        /// </summary>
        private void ResizeSphere(Transform sphereTransform)
        {
            float dist = Vector3.Distance(transform.position, sphereTransform.position);
            float t = Mathf.InverseLerp(0f, 2.5f, dist);
            float newScale = Mathf.Lerp(0.8f, originalSphereSize, t);
            sphereTransform.localScale = Vector3.one * newScale;
        }

        /// <summary>
        /// Reports the sphere's word to StorySave before destroying it, then removes it by
        /// position, so the caller must pass the sphere's current index in the list.
        /// </summary>
        private void KillSphere(Sphere sphere, int index)
        {
            StorySave.SphereDestroyed(sphere.GetComponent<Sphere>().SphereWord);
            Destroy(sphere.gameObject);
            spheres.RemoveAt(index);
            if (spheres.Count == 0)
            {
                AudioManager.StopSecondaryMusic();
            }
        }

        private void OnTriggerEnter(Collider collider)
        {
            if(collider.gameObject.tag == "Sphere")
            {
                // Play audio!
                spheres.Add(collider.gameObject.GetComponent<Sphere>());
                Audio.AudioPool.Instance.PlayStoryAudio(Audio.StoryAudio.BlackHole);
            }
        }

        private void OnTriggerExit(Collider collider)
        {
            if(collider.gameObject.tag == "Sphere")
            {
                // Remove drops the first matching entry. The scale is reset here because
                // ResizeSphere stops touching a sphere once it is out of the list.
                spheres.Remove(collider.gameObject.GetComponent<Sphere>());
                collider.gameObject.transform.localScale = Vector3.one * originalSphereSize;
                // As in KillSphere, the music stops only once no tracked sphere remains.
                if (spheres.Count == 0)
                {
                    AudioManager.StopSecondaryMusic();
                }
            }
        }
    }
}
