/*
 * Drives one word sphere on the tilting board. It takes its word from a SphereWord and starts with
 * a random velocity in the board plane. On each physics step while input is enabled, it pushes
 * itself by device tilt, adds a constant pull along +Z and caps its speed. Once StoryManager flags
 * storyModeEnd, it spawns a puff effect and removes itself. Play, Stop, DisableSphere and
 * EnableSphere toggle this motion and its physical presence, and the immunity flags choose which
 * impact sound plays.
 */
using StoryGame.Management;
using UnityEngine;
using Audio;

namespace StoryGame.Game_Board
{
    public class Sphere : MonoBehaviour
    {

        [Header("DATA")]
        [Utilities.Inspector.ReadOnly]
        [SerializeField]
        private SphereWord sphereWord;
        [SerializeField]
        private TMPro.TextMeshPro[] textMeshes;

        [Header("EXPLOSION")]
        [SerializeField]
        private GameObject poof;
        
        [Header("STATES")]
        [Utilities.Inspector.ReadOnly]
        [SerializeField]
        public bool attracted;
        [Utilities.Inspector.ReadOnly]
        [SerializeField]
        public bool mineImmunity;
        [Utilities.Inspector.ReadOnly]
        [SerializeField]
        public bool eatImmunity;
        [SerializeField]
        public SphereType type;

        // Components
        [HideInInspector]
        public Rigidbody rigidbody;
        Collider collider;

        [Header("INITIAL MOVEMENT")]
        [SerializeField]
        private float minInitialSpeed = -1;
        [SerializeField]
        private float maxInitialSpeed = 1;

        [Header("MOVEMENT")]
        [SerializeField]
        private float keysAcceleration = 1;
        [SerializeField]
        private float tiltAcceleration = 1;

        [Header("GENERAL")]
        [SerializeField]
        private float maxSpeed = 10;
        [SerializeField]
        private float superForceFactor = 7;
        [SerializeField]
        private float verticalTiltOffset = .25f;

        [Header("THRESHOLDS")]
        [SerializeField]
        private float superForceThreshold = .5f;

        [Header("COLLISIONS")]
        [SerializeField]
        private float soundThreshold = 1;

        public string Word
        {
            get { return sphereWord.word; }
        }
        public SphereWord SphereWord
        {
            get { return sphereWord; }
        }
        public TMPro.TextMeshPro[] TextMeshes
        {
            get { return textMeshes; }
        }

        private bool enableInput = true;

        void Awake()
        {
            rigidbody = GetComponent<Rigidbody>();
            collider = GetComponent<Collider>();
        }

        /// <summary>
        /// Writes the same word into every text mesh. When called right after Instantiate, as
        /// HandController does, it runs before Start, so the text is set before the first physics
        /// step.
        /// </summary>
        public void Initialize(SphereWord sphereWord)
        {
            this.sphereWord = sphereWord;

            string word = sphereWord.word;
            for (int i = 0; i < textMeshes.Length; i++)
            {
                textMeshes[i].text = word;
            }
        }

        void Start()
        {
            RandomizeInitialSpeed();
        }

        void FixedUpdate()
        {
            if (StoryManager.Instance.storyModeEnd)
            {
                Instantiate(poof,transform.position,Quaternion.identity);
                Destroy(gameObject);
                // Destroy waits for the end of the frame; until then the sphere neither moves nor
                // poofs again.
                enabled = false;
                return;
            }
            if (enableInput)
            {
                Move();
                FakeGravity();
                ClampSpeed(maxSpeed);
            }
        }
        private void FakeGravity()
        {
            // The pull is along +Z rather than -Y, at 9.81 units/s² regardless of mass, and it is
            // skipped whenever input is disabled.
            rigidbody.AddForce(Vector3.forward * 9.81f, ForceMode.Acceleration);
        }
        /// <summary>
        /// The super-force test reads the raw tilt, not the offset value. Example with tilt (0.6,
        /// 0.1), offset 0.25, factor 7 and tiltAcceleration 1: the force starts at (0.6, 0.35). The
        /// x tilt passes the 0.5 threshold, so x becomes 4.2, but the raw y of 0.1 does not, so the
        /// applied force is (4.2, 0.35).
        /// </summary>
        private void Move()
        {
            Vector2 force = Input.acceleration;
            force.y += verticalTiltOffset;

            if (Mathf.Abs(Input.acceleration.x) > superForceThreshold)
            {
                force.x *= superForceFactor;
            }
            if (Mathf.Abs(Input.acceleration.y) > superForceThreshold)
            {
                force.y *= superForceFactor;
            }
            
            force *= tiltAcceleration;
            rigidbody.AddForce(force, ForceMode.Force);
        }
        /// <summary>
        /// Keeps the direction and only shortens the vector: a velocity of (12, 16) has magnitude
        /// 20, so with a cap of 10 it becomes (6, 8).
        /// </summary>
        private void ClampSpeed(float maxSpeed)
        {
            if (rigidbody.velocity.magnitude > maxSpeed)
            {
                rigidbody.velocity = rigidbody.velocity.normalized * maxSpeed;
            }
        }

        private void RandomizeInitialSpeed()
        {
            float randomXSpeed = Random.Range(minInitialSpeed, maxInitialSpeed);
            float randomYSpeed = Random.Range(minInitialSpeed, maxInitialSpeed);

            // The Vector2 converts with z set to 0, so the sphere starts moving only in the board
            // plane, with each axis drawn from the range minInitialSpeed to maxInitialSpeed.
            rigidbody.velocity = new Vector2(randomXSpeed, randomYSpeed);
        }

        public void Play()
        {
            enableInput = true;
        }
        /// <summary>
        /// Stop also halts the tilt force, the +Z pull and the speed cap, since FixedUpdate applies
        /// them only while input is enabled.
        /// </summary>
        public void Stop()
        {
            enableInput = false;
            rigidbody.velocity = Vector3.zero;
        }

        public void DisableSphere()
        {
            Stop();
            
            // With the body kinematic and the collider off, the sphere neither moves under physics
            // nor touches other objects until EnableSphere reverses both.
            rigidbody.isKinematic = true;
            collider.enabled = false;
        }
        public void EnableSphere()
        {
            Play();
            
            rigidbody.isKinematic = false;
            collider.enabled = true;
        }

        void OnCollisionEnter(Collision collision)
        {
            // Only impacts above soundThreshold make noise. Sphere-on-sphere hits always use the
            // crash sound; against anything else, mine immunity takes precedence over eat immunity
            // when both are set.
            if (collision.impulse.magnitude > soundThreshold)
            {
                if (collision.gameObject.tag == "Sphere"){
                    AudioPool.Instance.PlayStoryAudio(StoryAudio.SphereCrash);
                }
                else{
                    if (mineImmunity){
                        AudioPool.Instance.PlayStoryAudio(StoryAudio.MetalHit);
                    }
                    else if (eatImmunity){
                        AudioPool.Instance.PlayStoryAudio(StoryAudio.FlavorHit);
                    }
                    else{
                        AudioPool.Instance.PlayStoryAudio(StoryAudio.SphereCrash);
                    }
                }
            }
        }

        public void StartAttraction() { attracted = true; }
        public void EndAttraction() { attracted = false; }
    }
}
