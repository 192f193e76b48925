using System;

namespace GameCore
{
    /// <summary>
    /// Deterministic number of the battle simulation: a signed 64-bit integer holding the value
    /// times 2^16. Every operation is integer arithmetic, so a battle or replay re-simulated from
    /// the recorded turns gives the same timers, hit times and positions on every client.
    /// A float enters the fixed domain only through Create, which rounds it to the nearest step.
    /// </summary>
    [Serializable]
    public struct FixedFloat : IComparable<FixedFloat>, IEquatable<FixedFloat>
    {
        public const int FRACTION_BITS = 16;
        public const long ONE = 1L << FRACTION_BITS;

        public long RawValue;

        public static readonly FixedFloat Zero = new FixedFloat();
        public static readonly FixedFloat One = FromRaw(ONE);

        public static FixedFloat FromRaw(long raw)
        {
            FixedFloat result;
            result.RawValue = raw;
            return result;
        }

        public static FixedFloat Create(int value)
        {
            return FromRaw((long)value << FRACTION_BITS);
        }

        public static FixedFloat Create(long value)
        {
            return FromRaw(value << FRACTION_BITS);
        }

        /// <summary>
        /// Scaling by a power of two is exact in double, so only the final rounding (half away from
        /// zero) decides the step; the same float always gives the same raw value.
        /// </summary>
        public static FixedFloat Create(float value)
        {
            return Create((double)value);
        }

        public static FixedFloat Create(double value)
        {
            return FromRaw((long)System.Math.Round(value * ONE, MidpointRounding.AwayFromZero));
        }

        public static FixedFloat Create(FixedFloat value)
        {
            return value;
        }

        public float ToFloat()
        {
            return (float)((double)RawValue / ONE);
        }

        public double ToDouble()
        {
            return (double)RawValue / ONE;
        }

        /// <summary>Whole part, rounded toward negative infinity.</summary>
        public int ToInt()
        {
            return (int)(RawValue >> FRACTION_BITS);
        }

        public static FixedFloat Abs(FixedFloat value)
        {
            return value.RawValue < 0 ? FromRaw(-value.RawValue) : value;
        }

        public static FixedFloat Min(FixedFloat a, FixedFloat b)
        {
            return a.RawValue < b.RawValue ? a : b;
        }

        public static FixedFloat Max(FixedFloat a, FixedFloat b)
        {
            return a.RawValue > b.RawValue ? a : b;
        }

        /// <summary>
        /// Integer square root, rounded down to the nearest step. Negative input gives zero.
        /// </summary>
        public static FixedFloat Sqrt(FixedFloat value)
        {
            if (value.RawValue <= 0)
            {
                return Zero;
            }

            // sqrt(raw / 2^16) * 2^16 = sqrt(raw * 2^16)
            UInt128 n = (UInt128)(ulong)value.RawValue << FRACTION_BITS;
            UInt128 root = 0;
            UInt128 bit = (UInt128)1 << 126;
            while (bit > n)
            {
                bit >>= 2;
            }

            while (bit != 0)
            {
                if (n >= root + bit)
                {
                    n -= root + bit;
                    root = (root >> 1) + bit;
                }
                else
                {
                    root >>= 1;
                }
                bit >>= 2;
            }

            return FromRaw((long)(ulong)root);
        }

        public static implicit operator FixedFloat(int value)
        {
            return Create(value);
        }

        public static implicit operator FixedFloat(float value)
        {
            return Create(value);
        }

        public static FixedFloat operator +(FixedFloat a, FixedFloat b)
        {
            return FromRaw(a.RawValue + b.RawValue);
        }

        public static FixedFloat operator -(FixedFloat a, FixedFloat b)
        {
            return FromRaw(a.RawValue - b.RawValue);
        }

        public static FixedFloat operator -(FixedFloat a)
        {
            return FromRaw(-a.RawValue);
        }

        /// <summary>The product is formed in 128 bits and then rounded toward negative infinity.</summary>
        public static FixedFloat operator *(FixedFloat a, FixedFloat b)
        {
            return FromRaw((long)(((Int128)a.RawValue * b.RawValue) >> FRACTION_BITS));
        }

        /// <summary>Division truncates toward zero. Dividing by zero throws, as integer division does.</summary>
        public static FixedFloat operator /(FixedFloat a, FixedFloat b)
        {
            return FromRaw((long)(((Int128)a.RawValue << FRACTION_BITS) / b.RawValue));
        }

        public static FixedFloat operator %(FixedFloat a, FixedFloat b)
        {
            return FromRaw(a.RawValue % b.RawValue);
        }

        public static bool operator ==(FixedFloat a, FixedFloat b) { return a.RawValue == b.RawValue; }
        public static bool operator !=(FixedFloat a, FixedFloat b) { return a.RawValue != b.RawValue; }
        public static bool operator <(FixedFloat a, FixedFloat b) { return a.RawValue < b.RawValue; }
        public static bool operator >(FixedFloat a, FixedFloat b) { return a.RawValue > b.RawValue; }
        public static bool operator <=(FixedFloat a, FixedFloat b) { return a.RawValue <= b.RawValue; }
        public static bool operator >=(FixedFloat a, FixedFloat b) { return a.RawValue >= b.RawValue; }

        public int CompareTo(FixedFloat other)
        {
            return RawValue.CompareTo(other.RawValue);
        }

        public bool Equals(FixedFloat other)
        {
            return RawValue == other.RawValue;
        }

        public override bool Equals(object obj)
        {
            return obj is FixedFloat && ((FixedFloat)obj).RawValue == RawValue;
        }

        public override int GetHashCode()
        {
            return RawValue.GetHashCode();
        }

        public override string ToString()
        {
            return ToDouble().ToString("0.#####", System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
