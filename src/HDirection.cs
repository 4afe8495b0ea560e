/// <summary>
/// Horizontal facing plus None, which comes last so that Left is zero.
/// </summary>
public enum HDirection
{
    Left,
    Right,
    None
}
