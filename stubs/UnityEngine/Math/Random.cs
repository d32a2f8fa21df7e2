// Stand-in for UnityEngine.Random (Unity engine random numbers).
namespace UnityEngine
{
    public static class Random
    {
        // int: max exclusive; float: both ends inclusive
        public static int Range(int min, int max) => min < max ? System.Random.Shared.Next(min, max) : min;
        public static float Range(float min, float max) => min + (max - min) * (float)System.Random.Shared.NextDouble();
    }
}
