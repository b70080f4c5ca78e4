using UnityEngine;
using Utilities.Inspector;
using Jump.Interface;

namespace Jump.Monsters
{
    /// <summary>
    /// Word sphere that flies from a monster to the next HUD slot, scaling with distance, and hands
    /// its word to the HUD on arrival.
    /// </summary>
    public class Sphere : MonoBehaviour
    {
        [Header("SPHERE")]
        [ReadOnly]
        [SerializeField] private string word = string.Empty;

        [Header("MOVEMENT TWEAKS")]
        [SerializeField] private float speed = 10f;
        [SerializeField] private float rotationSpeed = 10;
        [SerializeField] private float distanceThreshold = 0.2f;

        [Header("SIZE TWEAKS")]
        [SerializeField] private float initialSize;
        [SerializeField] private float finalSize;

        private float initialDistance, finalDistance;

        private Transform objectToFollow;

        private bool enableFollow;

        private float initialZ;

        private Rigidbody2D rb;

        private void Awake()
        {
            rb = GetComponentInChildren<Rigidbody2D>();
        }

        public void AssignWord(string word)
        {
            this.word = word;
            // Target slot is fetched once per word; initialDistance is the reference for scaling.
            this.objectToFollow = HUD.GetNextSphere();
            this.initialDistance = Vector3.Distance(transform.position, objectToFollow.position);
            this.initialZ = transform.position.z;

            // Spheres left of 35% of the screen width turn -110°, others +110°. On a 1000 px wide
            // screen the split is the world x at pixel 350.
            if (transform.position.x < JumpGame.Instance.mainCamera.ScreenToWorldPoint(new Vector2(Screen.width * 0.35f, 0)).x)
            {
                transform.Rotate(Vector3.forward * -110, Space.World);
            }
            else
            {
                transform.Rotate(Vector3.forward * 110, Space.World);
            }

            //Enable follow on late update, since the spheres are spawning on the parent monster late update
            StartCoroutine(EnableFollow());
        }

        private System.Collections.IEnumerator EnableFollow()
        {
            yield return new WaitForEndOfFrame();

            this.enableFollow = true;
        }

        private void LateUpdate()
        {
            if (enableFollow && objectToFollow != null)
            {
                //Move towards the place where the next word will be aquired
                MoveTowardsAquisitionSite();

                var currentDistance = Vector3.Distance(transform.position, objectToFollow.position);

                //If we are really close from the target, then we can add the word to the players UI
                if (Mathf.Abs(this.transform.position.y - objectToFollow.position.y) < this.distanceThreshold)
                {
                    // Arrival needs both axes within distanceThreshold, a square, e.g. within 0.2
                    // on x and on y.
                    if (Mathf.Abs(this.transform.position.x - objectToFollow.position.x) < this.distanceThreshold)
                    {
                        ReachedPosition();
                    }
                }

                //Finally just update the size depending on how far from the target we are
                var p = Mathf.InverseLerp(this.initialDistance, 0, currentDistance);
                // InverseLerp maps initialDistance to 0 and zero distance to 1, clamped. With
                // initialDistance 10 and current 5, p = 0.5, so the scale is halfway between
                // initialSize and finalSize.
                var finalScale = Mathf.Lerp(this.initialSize, this.finalSize, p);
                this.transform.localScale = Vector3.one * finalScale;
            }
        }

        private void MoveTowardsAquisitionSite()
        {
            Vector2 pointToLook = (Vector2)objectToFollow.position - rb.position;

            pointToLook.Normalize();
            // The sign of the cross product's z tells which side the target lies on. Turning
            // toward it while always moving along up at constant speed gives a curved path.
            float value = Vector3.Cross(pointToLook, transform.up).z;

            rb.angularVelocity = -value * rotationSpeed;
            rb.velocity = transform.up * speed;
        }

        private void ReachedPosition()
        {
            //We have reached the place in the player UI where the word will be placed
            HUD.AquiredWord(word);

            //Then we destroy this sphere
            Destroy(gameObject);
        }
    }
}
