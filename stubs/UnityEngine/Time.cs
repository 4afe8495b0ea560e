// Part of the plain stand-in for the Unity engine.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }

        internal static void Reset()
        {
            deltaTime = 0f;
            time = 0f;
        }
    }
}
