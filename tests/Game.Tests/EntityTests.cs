using System;
using GameCore;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Battles and replays are re-simulated from recorded turns, so the numbers of the simulation
    /// must be exact integers underneath and give the same bits on every run.
    /// </summary>
    public class EntityTests
    {
        [Fact]
        public void FixedFloatArithmeticIsExact()
        {
            FixedFloat a = FixedFloat.Create(3);
            FixedFloat b = FixedFloat.Create(0.5f);
            Assert.Equal(FixedFloat.ONE / 2, b.RawValue);
            Assert.Equal(FixedFloat.Create(3.5f), a + b);
            Assert.Equal(FixedFloat.Create(2.5f), a - b);
            Assert.Equal(FixedFloat.Create(1.5f), a * b);
            Assert.Equal(FixedFloat.Create(6), a / b);
            Assert.Equal(FixedFloat.Create(-3), -a);
            Assert.Equal(FixedFloat.Create(0.5f), FixedFloat.Create(3.5f) % a);
            Assert.Equal(3, (a + b).ToInt());
            Assert.Equal(3.5f, (a + b).ToFloat());

            // 1/3 * 3 is not 1 in fixed point; it is one step below, the same on every machine.
            FixedFloat third = FixedFloat.One / FixedFloat.Create(3);
            Assert.Equal(21845L, third.RawValue);
            Assert.Equal(FixedFloat.ONE - 1, (third * FixedFloat.Create(3)).RawValue);

            Assert.Equal(FixedFloat.Create(12), FixedFloat.Sqrt(FixedFloat.Create(144)));
            Assert.Equal(FixedFloat.Create(1.5f), FixedFloat.Sqrt(FixedFloat.Create(2.25f)));
            Assert.Equal(FixedFloat.Zero, FixedFloat.Sqrt(FixedFloat.Create(-4)));
            Assert.Equal(92681L, FixedFloat.Sqrt(FixedFloat.Create(2)).RawValue);

            Assert.True(FixedFloat.Create(0.1f) < FixedFloat.Create(0.2f));
            Assert.Equal(FixedFloat.Create(2), FixedFloat.Abs(FixedFloat.Create(-2)));
            Assert.Equal(FixedFloat.Create(-2), FixedFloat.Min(FixedFloat.Create(-2), FixedFloat.One));
            Assert.Equal(FixedFloat.One, FixedFloat.Max(FixedFloat.Create(-2), FixedFloat.One));

            // Large values do not overflow in the product: the 128-bit intermediate keeps them.
            FixedFloat big = FixedFloat.Create(1000000);
            Assert.Equal(FixedFloat.Create(1000000000000L), big * big);
            Assert.Equal(big, (big * big) / big);
        }

        [Fact]
        public void FixedFloatFromFloatRoundsToNearestStep()
        {
            Assert.Equal(6554L, FixedFloat.Create(0.1f).RawValue);
            Assert.Equal(-6554L, FixedFloat.Create(-0.1f).RawValue);
            Assert.Equal(FixedFloat.Create(0.1f), FixedFloat.Create(0.1f));
            FixedFloat implicitValue = 0.25f;
            Assert.Equal(FixedFloat.ONE / 4, implicitValue.RawValue);
            FixedFloat fromInt = 7;
            Assert.Equal(7L << FixedFloat.FRACTION_BITS, fromInt.RawValue);
        }

        static long[] Simulate()
        {
            // A unit walking toward a target in fixed steps, as the movable behaviour does each frame.
            FixedVector3 position = FixedVector3.Create(new Vector3(0.3f, 0f, -1.7f));
            FixedVector3 target = FixedVector3.Create(new Vector3(17.9f, 0f, 23.3f));
            FixedFloat speed = FixedFloat.Create(1.37f);
            FixedFloat dt = FixedFloat.One / FixedFloat.Create(30);
            long[] trace = new long[3 * 200];
            for (int frame = 0; frame < 200; frame++)
            {
                FixedVector3 dir = FixedVector3.Normalized(target - position);
                FixedFloat step = speed * dt;
                if (FixedVector3.Distance(position, target) <= step)
                {
                    position = target;
                }
                else
                {
                    position = position + dir * step;
                }
                trace[frame * 3] = position.x.RawValue;
                trace[frame * 3 + 1] = position.y.RawValue;
                trace[frame * 3 + 2] = position.z.RawValue;
            }
            return trace;
        }

        [Fact]
        public void FixedVector3ArithmeticIsExactAndRepeatable()
        {
            FixedVector3 a = FixedVector3.Create(FixedFloat.Create(3), FixedFloat.Zero, FixedFloat.Create(4));
            Assert.Equal(FixedFloat.Create(5), a.Magnitude());
            Assert.Equal(FixedFloat.Create(25), a.SqrMagnitude());
            Assert.Equal(FixedFloat.Create(5), FixedVector3.Distance(FixedVector3.Zero, a));
            Assert.Equal(FixedFloat.Create(25), FixedVector3.Dot(a, a));
            FixedVector3 unit = FixedVector3.Normalized(a);
            // 3/5 and 4/5 truncated to the step below: 39321.6 -> 39321, 52428.8 -> 52428
            Assert.Equal(39321L, unit.x.RawValue);
            Assert.Equal(52428L, unit.z.RawValue);
            Assert.Equal(FixedVector3.Zero, FixedVector3.Normalized(FixedVector3.Zero));
            Assert.Equal(FixedVector3.Create(FixedFloat.Create(1.5f), FixedFloat.Zero, FixedFloat.Create(2)),
                FixedVector3.Lerp(FixedVector3.Zero, a, FixedFloat.Create(0.5f)));
            Assert.Equal(a * FixedFloat.Create(2), a + a);
            Assert.Equal(FixedVector3.Zero, a - a);
            Assert.Equal(a, (a * FixedFloat.Create(3)) / FixedFloat.Create(3));

            long[] first = Simulate();
            long[] second = Simulate();
            Assert.Equal(first, second);
            // the walk makes progress and stays on the ground plane
            Assert.NotEqual(first[0], first[first.Length - 3]);
            Assert.Equal(0L, first[first.Length - 2]);
        }
    }
}
