/*
 * Flies a crystal along a curve toward a target transform. When the crystal arrives, it adds one
 * crystal to AppManager and destroys itself. Initialize must run first: it stores the target and
 * camera and gives the crystal a starting tilt. It then waits for the end of that frame before
 * following begins. Each LateUpdate steers the Rigidbody2D by setting its angular velocity from
 * how far its up vector points away from the target, and keeps it moving forward at a fixed speed.
 */
using System.Collections;
using System.Collections.Generic;

namespace Game.Crystals {
    using UnityEngine;
    using App;

    public class Crystal : MonoBehaviour {

        [Header("REFERENCES")]
        [SerializeField] Rigidbody2D rb;

        [Header("MOVEMENT TWEAKS")]
        [SerializeField] float speed = 25f;
        [SerializeField] float rotationSpeed = 750f;
        /// <summary>
        /// Arrival is tested on each axis separately, so the crystal counts as arrived inside a 3.6
        /// by 3.6 box centred on the target, not inside a circle.
        /// </summary>
        [SerializeField] float distanceThreshold = 1.8f;


        private float initialDistance;
        private float finalDistance;
        private Transform objectToFollow;
        private Camera camera;
        private bool enableFollow;
        private float initialZ;
        private Vector3 positionToFollow;

        void Awake() {
        }

        public void Initialize(Transform objectToFollow, Camera camera) {
            this.objectToFollow = objectToFollow;
            this.camera = camera;
            initialDistance = Vector3.Distance(transform.position, this.objectToFollow.position);
            initialZ = transform.position.z;

            // Crystals left of the point at 65% of the screen width tilt -110 degrees about z, and
            // the others tilt +110. This sets the starting heading that the steering then bends
            // toward the target.
            if(transform.position.x < this.camera.ScreenToWorldPoint(new Vector2(Screen.width * 0.65f, 0)).x)
            {
                transform.Rotate(-Vector3.forward * 110f, Space.Self);
            } 
            else
            {
                transform.Rotate(Vector3.forward * 110f, Space.Self);
            }


            StartCoroutine(EnableFollow());
        }

        IEnumerator EnableFollow() {
            // Following starts only after the frame in which Initialize ran has finished.
            yield return new WaitForEndOfFrame();
            enableFollow = true;
        }

        public void SetRotationSpeed(float rotationSpeed) {
            this.rotationSpeed = rotationSpeed;
        }


        void LateUpdate()
        {

            // Nothing moves until both Initialize and EnableFollow have run, and the crystal stops
            // steering if the target is destroyed.
            if (enableFollow && objectToFollow != null)
            {
                if (Mathf.Abs(transform.position.y - objectToFollow.position.y) < distanceThreshold)
                {
                    if(Mathf.Abs(transform.position.x - objectToFollow.position.x) < distanceThreshold)
                    {
                        ReachedPosition();
                    }
                }

                // Destroy takes effect at the end of the frame, so this steering call still runs
                // once in the frame the crystal arrives.
                MoveTowardsCrystalUI();
            }
        }


        private void MoveTowardsCrystalUI()
        {
            // Obtener la dirección del punto A al punto B
            Vector2 direction = (Vector2)objectToFollow.position - rb.position;
            direction.Normalize();

            // Calcular el producto cruz para determinar la dirección de rotación
            float rotationDirection = Vector3.Cross(direction, transform.up).z;

            // Establecer la velocidad angular del objeto para hacerlo rotar hacia el punto B
            rb.angularVelocity = -rotationDirection * rotationSpeed;
            // Speed never changes, so the crystal always moves along its current heading and
            // reaches the target by turning, which gives the curved path.
            rb.velocity = transform.up * speed;
        }


        private void ReachedPosition()
        {
            // Each crystal adds exactly one, which fires CrystalsAquired with 1.
            AppManager.Instance.AddCrystals(1);
            GameObject.Destroy(this.gameObject);
        }

    }
}
