using UnityEngine;
using TMPro;
using Audio;
using Utilities.Inspector;

namespace Interfaces.Title
{
    /// <summary>
    /// Word sphere rolled by tilting the phone; forces are added every physics step and speed is
    /// capped at maxSpeed.
    /// </summary>
    public class Sphere : MonoBehaviour
    {
        TextMeshPro[] textMeshes;

        [HideInInspector] public Rigidbody rigidbody;
        Collider collider;
        
        [Header("DATA")]
        [SerializeField, ReadOnly] public string sphereWord = "Jugar";
        
        [Header("INITIAL MOVEMENT")]
        [SerializeField] private float minInitialSpeed = -1f;
        [SerializeField] private float maxInitialSpeed = 1f;

        [Header("MOVEMENT")]
        [SerializeField] private float movementAccelerationKeys = 1f;
        [SerializeField] private float movementAccelerationTilt = 1f;
        [SerializeField] private float maxSpeed = 10f;
        [SerializeField] private float threshold = 0.1f;
        [SerializeField] private float clamping = 0.6f;
        [SerializeField] private float superForce = 7f;
        [SerializeField] private float superForceThreshold = 0.5f;

        [Header("COLLISIONS")]
        [SerializeField] private float soundThreshold = 1f;

        private void Awake()
        {
            textMeshes = GetComponentsInChildren<TextMeshPro>();
            rigidbody = GetComponent<Rigidbody>();
            collider = GetComponent<Collider>();

            //Inicializa el valor de este componente en el texto
            for (int i = 0; i < textMeshes.Length; i++)
            {
                // The text is copied only here, so changing sphereWord after Awake does not update
                // the label.
                textMeshes[i].text = sphereWord;
            }
        }

        private void Start()
        {
            RandomizeInitialSpeed();
        }

        private void FixedUpdate()
        {
            Move();
            // ForceMode.Acceleration ignores mass, so every sphere is pulled along +Z at 9.81 m/s²
            // whatever its weight.
            ArtificialGravity();
            // The cap keeps direction, e.g. velocity (12,0,16), magnitude 20, with maxSpeed 10
            // becomes (6,0,8). It sees the speed of the last step: the forces just added apply in
            // the next one.
            ClampSpeed(maxSpeed);
        }

        private void ArtificialGravity()
        {
            rigidbody.AddForce(Vector3.forward * 9.81f, ForceMode.Acceleration);
        }

        /// <summary>
        /// Se encarga de mover la esfera
        /// </summary>
        private void Move()
        {
            //Incorpora el tilt del celular
            Vector2 tilt = Input.acceleration;
            // Tilt under threshold counts as zero and tilt over clamping as full, e.g. 0.35 gives
            // (0.35-0.1)/(0.6-0.1) = 0.5, keeping the sign.
            tilt.x = Mathf.InverseLerp(threshold, clamping, Mathf.Abs(tilt.x)) * Mathf.Sign(tilt.x);
            tilt.y = Mathf.InverseLerp(threshold, clamping, Mathf.Abs(tilt.y)) * Mathf.Sign(tilt.y);
            //Incorpora una fuerza mayor cuando el celular se mueve de forma brusca
            float superForce = Mathf.Abs(Input.acceleration.magnitude) > superForceThreshold ? this.superForce : 1;
            //Incorpora al tilt la magnitud de su aceleración
            tilt *= (movementAccelerationTilt * superForce);
            //Agrega la fuerza
            rigidbody.AddForce(tilt, ForceMode.Acceleration);
        }

        private void ClampSpeed(float maxSpeed)
        {
            if (rigidbody.velocity.magnitude > maxSpeed)
            {
                rigidbody.velocity = rigidbody.velocity.normalized * maxSpeed;
            }
        }

        /// <summary>
        /// Randomiza el movimiento inicial de la esfera
        /// </summary>
        private void RandomizeInitialSpeed()
        {
            float x = Random.Range(minInitialSpeed, maxInitialSpeed);
            float y = Random.Range(minInitialSpeed, maxInitialSpeed);
            // Z stays zero, so the sphere starts moving only in X and Y, each between
            // minInitialSpeed and maxInitialSpeed.
            rigidbody.velocity = new Vector3(x, y, 0);
        }

        private void OnCollisionEnter(Collision collision)
        {
            // Weak contacts under soundThreshold make no sound.
            if (collision.impulse.magnitude > soundThreshold)
            {
                if (collision.gameObject.tag == "Sphere")
                {
                    AudioPool.Instance.PlayStoryAudio(StoryAudio.SphereCrash);
                }
                else
                {
                    AudioPool.Instance.PlayStoryAudio(StoryAudio.SphereCrash);
                }
            }
        }

        private void OnColliderEnter(Collider collider)
        {

        }
    }
}
