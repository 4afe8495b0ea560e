using UnityEngine;

public static class KeyManager
{
    /// <summary>
    /// True on the frame the back key is pressed; Android's back button arrives as Escape.
    /// </summary>
    public static bool BackPressed => Input.GetKeyDown(KeyCode.Escape);
}
