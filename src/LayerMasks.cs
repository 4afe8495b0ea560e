/// <summary>
/// Physics layer indices of the project.
/// </summary>
public static class LayerMasks
{
    /// <summary>Items and bullets pass through what is on this layer.</summary>
    public static readonly int LayerIgnoreItemAndBullet = 8;
}
