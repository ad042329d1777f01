// Stand-in for Unity's UnityEngine.Rigidbody2D (engine not rebuilt): spin with drag only, no collisions.
using System;

namespace UnityEngine
{
    /// <summary>Spins its transform each fixed step (unit inertia); spin slows by angularDrag and sleeps when slow.</summary>
    public class Rigidbody2D : Component
    {
        private float _slowFor;
        private float _torque;

        public float angularVelocity { get; set; }

        public float angularDrag { get; set; } = 0.05f;

        public void AddTorque(float torque) => _torque += torque;

        internal void Step(float dt)
        {
            angularVelocity += _torque * dt * Mathf.Rad2Deg;
            _torque = 0f;
            angularVelocity *= 1f / (1f + dt * angularDrag);
            _slowFor = Math.Abs(angularVelocity) < 2f ? _slowFor + dt : 0f;
            if (_slowFor >= 0.5f)
            {
                angularVelocity = 0f;
            }
            if (angularVelocity != 0f)
            {
                transform.eulerAngles += new Vector3(0f, 0f, angularVelocity * dt);
            }
        }
    }
}
