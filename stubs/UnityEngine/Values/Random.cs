// Stand-in for the Unity engine's Random value helpers, written for this project.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_random = new System.Random();

        // From 0 to 1, both ends included.
        public static float value
        {
            get { return s_random.Next(0, (1 << 24) + 1) / (float)(1 << 24); }
        }

        // From min up to but not including max; min when the range is empty.
        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            return s_random.Next(min, max);
        }

        // From min to max, both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }
    }
}
