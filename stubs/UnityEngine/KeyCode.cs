// Part of the plain stand-in for the Unity engine.
namespace UnityEngine
{
    // Values as in Unity, so that casts and saved key codes agree.
    public enum KeyCode
    {
        Return = 13,
        Escape = 27,
        Space = 32,
        A = 97,
        D = 100,
        J = 106,
        RightArrow = 275,
        LeftArrow = 276,
        Mouse0 = 323,
    }
}
