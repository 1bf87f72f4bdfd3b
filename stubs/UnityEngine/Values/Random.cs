// Stands in for Unity's value types: Random (Unity's ranges on top of a seedable System.Random).
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_random = new System.Random();

        public static void InitState(int seed)
        {
            s_random = new System.Random(seed);
        }

        // 0..1 inclusive.
        public static float value
        {
            get { return (float)s_random.NextDouble(); }
        }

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

        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = s_random.NextDouble() * Math.PI * 2.0;
                double radius = Math.Sqrt(s_random.NextDouble());
                return new Vector2((float)(Math.Cos(angle) * radius), (float)(Math.Sin(angle) * radius));
            }
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f)
                    {
                        return v;
                    }
                }
            }
        }
    }
}
