// Stand-in for UnityEngine.Random (Unity engine random numbers).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng => System.Random.Shared;

        public static float value => (float)rng.NextDouble();

        // int: max exclusive; float: both ends inclusive
        public static int Range(int min, int max) => min < max ? rng.Next(min, max) : min;
        public static float Range(float min, float max) => min + (max - min) * value;
    }
}
