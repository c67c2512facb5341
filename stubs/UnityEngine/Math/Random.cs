// Stand-in for UnityEngine.Random (Unity engine random number source).
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random rng = new System.Random(1); // a fixed seed: runs repeat

        // Max is exclusive; equal bounds give min; reversed bounds give (max, min].
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            return min < max ? rng.Next(min, max) : rng.Next(max + 1, min + 1);
        }

        // Both ends inclusive.
        public static float Range(float min, float max)
        {
            float t = rng.Next(0, 0x1000001) / (float)0x1000000;
            return min + (max - min) * t;
        }
    }
}
