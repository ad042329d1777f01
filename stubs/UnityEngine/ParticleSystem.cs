// Stand-in for Unity's UnityEngine.ParticleSystem (engine not rebuilt): draws nothing, holds module values.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Particle emitter placeholder; its modules write through to it as in Unity.</summary>
    public class ParticleSystem : Component
    {
        private readonly List<Burst> bursts = new List<Burst> { new Burst() };
        private float shapeRadius = 1f;

        public EmissionModule emission => new EmissionModule(this);
        public ShapeModule shape => new ShapeModule(this);

        /// <summary>One timed burst of particles.</summary>
        public struct Burst
        {
            public float time;
            public float repeatInterval;
            public int cycleCount;
        }

        /// <summary>Access to the emitter's bursts.</summary>
        public struct EmissionModule
        {
            private readonly ParticleSystem owner;

            internal EmissionModule(ParticleSystem owner)
            {
                this.owner = owner;
            }

            public int burstCount => owner.bursts.Count;

            public Burst GetBurst(int index) => owner.bursts[index];

            public void SetBurst(int index, Burst burst)
            {
                owner.bursts[index] = burst;
            }
        }

        /// <summary>Access to the emitter's shape.</summary>
        public struct ShapeModule
        {
            private readonly ParticleSystem owner;

            internal ShapeModule(ParticleSystem owner)
            {
                this.owner = owner;
            }

            public float radius
            {
                get => owner.shapeRadius;
                set => owner.shapeRadius = value;
            }
        }
    }
}
