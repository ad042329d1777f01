// Stand-in for Unity's UnityEngine.Quaternion (engine not rebuilt): holds Euler angles only.
using System;

namespace UnityEngine
{
    /// <summary>A rotation kept as Euler angles in degrees.</summary>
    public struct Quaternion : IEquatable<Quaternion>
    {
        public Vector3 eulerAngles;

        public static Quaternion identity => new Quaternion();

        public static Quaternion Euler(float x, float y, float z) => Euler(new Vector3(x, y, z));

        public static Quaternion Euler(Vector3 euler)
        {
            return new Quaternion { eulerAngles = new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z)) };
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis) => Euler(axis.normalized * angle);

        private static float Wrap(float a)
        {
            a %= 360f;
            return a < 0f ? a + 360f : a;
        }

        public static bool operator ==(Quaternion a, Quaternion b) => a.eulerAngles == b.eulerAngles;
        public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);

        public bool Equals(Quaternion other) => eulerAngles.Equals(other.eulerAngles);
        public override bool Equals(object obj) => obj is Quaternion q && Equals(q);
        public override int GetHashCode() => eulerAngles.GetHashCode();
        public override string ToString() => "Euler" + eulerAngles;
    }
}
