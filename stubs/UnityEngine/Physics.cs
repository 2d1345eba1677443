// Stand-in for the engine's physics: rigidbodies with velocity and damping, colliders, and contacts the host reports.
using System;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1
    }

    public class Rigidbody : Component
    {
        [NonSerialized] Vector3 currentVelocity;

        public Vector3 velocity
        {
            get { return currentVelocity; }
            set { currentVelocity = value; }
        }

        // Mass 1: a force acts over one fixed step, an impulse changes the velocity at once.
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            currentVelocity = currentVelocity + (mode == ForceMode.Impulse ? force : force * Engine.Step);
        }

        internal void Tick(float deltaTime)
        {
            if (currentVelocity.magnitude < 1e-4f)
            {
                currentVelocity = Vector3.zero;
                return;
            }
            transform.position = transform.position + currentVelocity * deltaTime;
            // The velocity loses 2% each step and no gravity is applied. A Unity Rigidbody has
            // gravity on and zero drag by default.
            if (deltaTime > 0) currentVelocity = currentVelocity * 0.98f;
        }
    }

    public class Collider : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }
    }

    public class BoxCollider : Collider
    {
    }

    public class Collision
    {
        public Collision(GameObject gameObject, Rigidbody rigidbody)
        {
            this.gameObject = gameObject;
            this.rigidbody = rigidbody;
        }

        public GameObject gameObject { get; }
        public Rigidbody rigidbody { get; }
        public Transform transform { get { return gameObject.transform; } }
    }
}
