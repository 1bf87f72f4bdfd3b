// Stands in for Unity's value types: Random (Unity's ranges on top of System.Random).
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_random = new System.Random();

        // min inclusive, max exclusive (min when they are equal).
        public static int Range(int min, int max)
        {
            if (min < max)
            {
                return min + s_random.Next(max - min);
            }
            if (min > max)
            {
                return min - s_random.Next(min - max);
            }
            return min;
        }

        // min and max inclusive.
        public static float Range(float min, float max)
        {
            return min + (float)s_random.NextDouble() * (max - min);
        }

    }
}
