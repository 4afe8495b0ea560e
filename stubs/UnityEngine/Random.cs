// Part of the plain stand-in for the Unity engine.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _random = new System.Random();

        /// <summary>
        /// The same seed gives a different sequence from Unity's, because System.Random is used.
        /// </summary>
        public static void InitState(int seed) => _random = new System.Random(seed);

        internal static void Reset() => _random = new System.Random();

        // In [0, 1], both ends included, as Unity's.
        private static float value => (float)(_random.Next() / (double)(int.MaxValue - 1));

        public static float Range(float min, float max) => min + (max - min) * value;

        public static int Range(int min, int max)
        {
            if (min < max)
            {
                return _random.Next(min, max);
            }
            return min == max ? min : _random.Next(max + 1, min + 1);
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                float z = Range(-1f, 1f);
                float angle = Range(0f, 2f * Mathf.PI);
                float r = Mathf.Sqrt(1f - z * z);
                return new Vector3(r * Mathf.Cos(angle), r * Mathf.Sin(angle), z);
            }
        }
    }
}
