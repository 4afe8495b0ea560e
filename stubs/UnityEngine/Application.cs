// Part of the plain stand-in for the Unity engine.
namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }

    public static class Application
    {
        public static bool isPlaying => true;
        public static NetworkReachability internetReachability { get; internal set; }
    }
}
