// Stand-in for the Unity engine (UnityEngine.Random): a xorshift128 generator whose state can be
// saved and restored. Not Unity's code.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A xorshift128 generator whose four words are spread from one seed by a multiply-and-add
    /// chain. It starts from the tick count, so draws vary between runs unless InitState or state
    /// is set.
    /// </summary>
    public static class Random
    {
        [Serializable]
        public struct State
        {
            [SerializeField] internal uint s0;
            [SerializeField] internal uint s1;
            [SerializeField] internal uint s2;
            [SerializeField] internal uint s3;
        }

        static State current = Seeded(Environment.TickCount);

        public static State state { get { return current; } set { current = value; } }

        public static void InitState(int seed) => current = Seeded(seed);

        static State Seeded(int seed)
        {
            var s = new State { s0 = (uint)seed };
            s.s1 = s.s0 * 1812433253u + 1;
            s.s2 = s.s1 * 1812433253u + 1;
            s.s3 = s.s2 * 1812433253u + 1;
            return s;
        }

        static uint Next()
        {
            uint t = current.s0 ^ (current.s0 << 11);
            current.s0 = current.s1;
            current.s1 = current.s2;
            current.s2 = current.s3;
            current.s3 = current.s3 ^ (current.s3 >> 19) ^ t ^ (t >> 8);
            return current.s3;
        }

        // In [0, 1], both ends included.
        public static float value => (Next() & 0x7FFFFF) / (float)0x7FFFFF;

        public static float Range(float min, float max) => min + value * (max - min);

        // min included, max excluded; min when they are equal.
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (min < max) return min + (int)(Next() % (uint)(max - min));
            return min - (int)(Next() % (uint)(min - max));
        }
    }
}
