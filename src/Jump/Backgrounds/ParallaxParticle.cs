/*
 * Makes a particle system take part in the parallax. Unless staticParticles is set, each frame
 * with vertical movement shifts up to 30 particles down by that movement times a fixed random
 * strength per slot. The strengths and the movement baseline are created in Start.
 */
using UnityEngine;

namespace Jump.Backgrounds
{
    public class ParallaxParticle : MonoBehaviour
    {
        private Vector3 lastPosition;
        /// <summary>
        /// Buffer size, so at most 30 particles are read and moved.
        /// </summary>
        private int length = 30;
        private ParticleSystem particleSystem;
        private ParticleSystem.Particle[] particles;
        private float[] strengths;

        [Header("TWEAKS")]
        [SerializeField] private bool staticParticles;

        // Start is called before the first frame update
        void Start()
        {
            particleSystem = GetComponent<ParticleSystem>();
            particles = new ParticleSystem.Particle[length];

            if (!staticParticles)
            {
                lastPosition = ParallaxManager.Instance.relativeObject.position;
                CreateStrengths();
            }
        }

        void CreateStrengths()
        {
            strengths = new float[length];
            for (int i = 0; i < strengths.Length; i++)
            {
                // Each slot gets a strength between 0 and 0.8; a slot near 0 barely moves, like a
                // distant layer.
                strengths[i] = Random.Range(0f, 0.8f);
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (!staticParticles)
            {
                float movement = ParallaxManager.Instance.relativeObject.position.y - lastPosition.y;
                if (movement != 0)
                {
                    MoveParticles(movement);
                    lastPosition = ParallaxManager.Instance.relativeObject.position;
                }
            }
        }

        void MoveParticles(float amount)
        {
            // Only particleCount slots are filled. The loop still covers all 30, but SetParticles
            // writes back only the first particleCount, so the extra slots have no effect.
            particleSystem.GetParticles(particles);
            for (int i = 0; i < particles.Length; i++)
            {
                // Example: the relative object rises 1 unit and a slot's strength is 0.5, so that
                // particle moves 0.5 down.
                particles[i].position += (Vector3.down * amount) * strengths[i];
            }
            particleSystem.SetParticles(particles, particleSystem.particleCount);
        }
    }
}
