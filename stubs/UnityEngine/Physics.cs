// Stand-in for the Unity engine (UnityEngine): bodies and colliders. Not a physics engine: bodies
// integrate velocity, gravity and forces each fixed step; contacts are delivered by the host.
using System;

namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly System.Collections.Generic.HashSet<(int, int)> ignored = new System.Collections.Generic.HashSet<(int, int)>();
        public static void IgnoreLayerCollision(int layer1, int layer2) { ignored.Add((Math.Min(layer1, layer2), Math.Max(layer1, layer2))); }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool useGravity = true;
        public bool isKinematic;
        public RigidbodyConstraints constraints;

        public Rigidbody() { EngineHost.bodies.Add(this); }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: velocity += force * (Time.fixedDeltaTime / mass); break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
            Constrain();
        }
        /// <summary>
        /// This stub ignores the position, so no torque arises. In Unity, a point away from the
        /// centre of mass also changes the body's angular velocity.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) { AddForce(force, mode); }

        void Constrain()
        {
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
        }

        internal void Integrate(float dt)
        {
            if (destroyed || isKinematic || owner == null || !owner.activeInHierarchy) return;
            if (useGravity) velocity += Physics.gravity * dt;
            Constrain();
            transform.position += velocity * dt;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1f;
        public Rigidbody2D() { EngineHost.bodies2D.Add(this); }
        public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }

        internal void Integrate(float dt)
        {
            if (destroyed || owner == null || !owner.activeInHierarchy) return;
            velocity += (Vector2)(Physics.gravity * (gravityScale * dt));
            transform.position += (Vector3)(velocity * dt);
            transform.Rotate(new Vector3(0, 0, angularVelocity * dt), Space.World);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
    }
    public class BoxCollider : Collider { }
    public class SphereCollider : Collider { }
    public class CapsuleCollider : Collider { }

    public class Collision
    {
        readonly Collider other;
        readonly Vector3 relativeVelocity;
        internal Collision(Collider other, Collider self)
        {
            this.other = other;
            Rigidbody a = self.attachedRigidbody, b = other.attachedRigidbody;
            relativeVelocity = (a != null ? a.velocity : Vector3.zero) - (b != null ? b.velocity : Vector3.zero);
        }
        public Collider collider { get { return other; } }
        public GameObject gameObject { get { return other.gameObject; } }
        public Rigidbody rigidbody { get { return other.attachedRigidbody; } }
        /// <summary>The relative velocity of the two bodies times the receiving body's mass.</summary>
        public Vector3 impulse
        {
            // Unity reports the impulse its solver applied to resolve the contact. This stub
            // instead returns the stored relative velocity times the other collider's body mass,
            // or times 1 when that collider has no body.
            get { Rigidbody rb = other.attachedRigidbody; return relativeVelocity * (rb != null ? rb.mass : 1f); }
        }
    }
}
