// Stand-in for UnityEngine.Random (Unity engine): seedable random numbers from one lock-protected System.Random.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly object gate = new object();
        private static System.Random rng = new System.Random();

        public static void InitState(int seed)
        {
            lock (gate) rng = new System.Random(seed);
        }

        // A float in [0, 1], both ends included.
        public static float value
        {
            get { lock (gate) return rng.Next(0x1000001) / (float)0x1000000; }
        }

        // min inclusive, max inclusive.
        public static float Range(float min, float max) { return min + (max - min) * value; }

        // min inclusive, max exclusive; with max < min the result lies in (max, min]; min == max gives min.
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            lock (gate)
            {
                if (max > min) return (int)(min + rng.NextInt64((long)max - min));
                return (int)(min - rng.NextInt64((long)min - max));
            }
        }
    }
}
