// Stand-in for Unity's UnityEngine.Random (int Range excludes the top, float Range includes it).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random rng = new System.Random();

        public static int Range(int min, int max)
        {
            if (min == max)
            {
                return min;
            }
            if (min < max)
            {
                return rng.Next(min, max);
            }
            return min - rng.Next(0, min - max);
        }

        public static float Range(float min, float max)
        {
            float t = rng.Next(0, (1 << 24) + 1) / (float)(1 << 24);
            return min + (max - min) * t;
        }
    }
}
