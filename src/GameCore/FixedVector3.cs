/*
 * A 3D vector whose components are FixedFloat. It converts from and to Unity's Vector3 and
 * provides arithmetic, length, distance, dot product, normalisation and clamped interpolation, all
 * built on FixedFloat operators. Equality compares the three components exactly, with no
 * tolerance.
 */
using System;
using UnityEngine;

namespace GameCore
{
    /// <summary>
    /// Position or direction of the battle simulation in FixedFloat components, so bullet flights
    /// and attack points are computed the same way on every client.
    /// </summary>
    [Serializable]
    public struct FixedVector3 : IEquatable<FixedVector3>
    {
        public FixedFloat x;
        public FixedFloat y;
        public FixedFloat z;

        /// <summary>
        /// The default struct value, so each component is default(FixedFloat).
        /// </summary>
        public static readonly FixedVector3 Zero = new FixedVector3();

        public FixedVector3(FixedFloat x, FixedFloat y, FixedFloat z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static FixedVector3 Create(Vector3 v)
        {
            return new FixedVector3(FixedFloat.Create(v.x), FixedFloat.Create(v.y), FixedFloat.Create(v.z));
        }

        public static FixedVector3 Create(FixedFloat x, FixedFloat y, FixedFloat z)
        {
            return new FixedVector3(x, y, z);
        }

        public Vector3 ToVector3()
        {
            return new Vector3(x.ToFloat(), y.ToFloat(), z.ToFloat());
        }

        /// <summary>
        /// Skips the square root. Compare it against squared ranges when only the order of
        /// distances matters.
        /// </summary>
        public FixedFloat SqrMagnitude()
        {
            return x * x + y * y + z * z;
        }

        public FixedFloat Magnitude()
        {
            return FixedFloat.Sqrt(SqrMagnitude());
        }

        public FixedVector3 Add(FixedVector3 v)
        {
            return this + v;
        }

        public FixedVector3 Sub(FixedVector3 v)
        {
            return this - v;
        }

        public static FixedFloat SqrDistance(FixedVector3 a, FixedVector3 b)
        {
            return (a - b).SqrMagnitude();
        }

        public static FixedFloat Distance(FixedVector3 a, FixedVector3 b)
        {
            return FixedFloat.Sqrt(SqrDistance(a, b));
        }

        public static FixedFloat Dot(FixedVector3 a, FixedVector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        /// <summary>
        /// Unit vector along v; the zero vector stays zero.
        /// </summary>
        public static FixedVector3 Normalized(FixedVector3 v)
        {
            FixedFloat length = v.Magnitude();
            // The exact zero check avoids dividing by a zero length. For example, (3, 0, 4) has
            // length 5 and becomes (0.6, 0, 0.8).
            if (length == FixedFloat.Zero)
            {
                return Zero;
            }

            return new FixedVector3(v.x / length, v.y / length, v.z / length);
        }

        public static FixedVector3 Lerp(FixedVector3 a, FixedVector3 b, FixedFloat t)
        {
            // t is clamped to 0..1, so the result never passes either end. t 1.5 returns b, and t
            // 0.5 between (0, 0, 0) and (2, 4, 0) gives (1, 2, 0).
            if (t < FixedFloat.Zero) t = FixedFloat.Zero;
            if (t > FixedFloat.One) t = FixedFloat.One;
            return a + (b - a) * t;
        }

        /// <summary>
        /// Lets a Vector3 be passed wherever a FixedVector3 is expected. Going back the other way
        /// needs an explicit ToVector3.
        /// </summary>
        public static implicit operator FixedVector3(Vector3 v)
        {
            return Create(v);
        }

        public static FixedVector3 operator +(FixedVector3 a, FixedVector3 b)
        {
            return new FixedVector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static FixedVector3 operator -(FixedVector3 a, FixedVector3 b)
        {
            return new FixedVector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static FixedVector3 operator -(FixedVector3 a)
        {
            return new FixedVector3(-a.x, -a.y, -a.z);
        }

        public static FixedVector3 operator *(FixedVector3 a, FixedFloat d)
        {
            return new FixedVector3(a.x * d, a.y * d, a.z * d);
        }

        public static FixedVector3 operator *(FixedFloat d, FixedVector3 a)
        {
            return a * d;
        }

        public static FixedVector3 operator /(FixedVector3 a, FixedFloat d)
        {
            return new FixedVector3(a.x / d, a.y / d, a.z / d);
        }

        public static bool operator ==(FixedVector3 a, FixedVector3 b)
        {
            return a.x == b.x && a.y == b.y && a.z == b.z;
        }

        public static bool operator !=(FixedVector3 a, FixedVector3 b)
        {
            return !(a == b);
        }

        public bool Equals(FixedVector3 other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is FixedVector3 && this == (FixedVector3)obj;
        }

        public override int GetHashCode()
        {
            // The shifts make swapped y and z values hash differently in most cases. Equal vectors
            // hash alike because equality is component-wise.
            return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }
}
