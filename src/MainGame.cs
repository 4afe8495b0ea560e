/// <summary>
/// The stage's main characters, set by each when it starts.
/// </summary>
public static class MainGame
{
    public static Boss Boss { get; set; }
    public static Player MainPlayer { get; set; }
}
