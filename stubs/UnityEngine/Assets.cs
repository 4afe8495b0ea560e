// Part of the plain stand-in for the Unity engine.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        private AudioClip()
        {
        }
    }

    public sealed class Material : Object
    {
        private Material()
        {
        }
    }
}
