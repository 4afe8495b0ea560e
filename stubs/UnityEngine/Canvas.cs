// Part of the plain stand-in for the Unity engine.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
    }
}
