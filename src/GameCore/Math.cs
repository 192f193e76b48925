using UnityEngine;

namespace GameCore
{
    /// <summary>
    /// Tolerant vector comparisons used where a position of Vector3.zero stands for "no position".
    /// </summary>
    public static class Math
    {
        public const float Tolerance = 0.0001f;

        public static bool Approximately(float a, float b)
        {
            return Mathf.Abs(a - b) <= Tolerance;
        }

        public static bool VectorApproximately(Vector3 a, Vector3 b)
        {
            return Approximately(a.x, b.x) && Approximately(a.y, b.y) && Approximately(a.z, b.z);
        }

        /// <summary>
        /// Compares on the ground plane only; the heights are ignored.
        /// </summary>
        public static bool VectorApproximatelyXZ(Vector3 a, Vector3 b)
        {
            return Approximately(a.x, b.x) && Approximately(a.z, b.z);
        }
    }
}
