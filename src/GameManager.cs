using UnityEngine;

public static class GameManager
{
    /// <summary>
    /// The root UI canvas, which the scene that holds it sets. Popups and the shop cursor open on it.
    /// </summary>
    public static Canvas MainCanvas { get; set; }
}
