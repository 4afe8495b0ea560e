public enum LaserState
{
    /// <summary>Fires all the time.</summary>
    On,
    /// <summary>Fires and rests in turns.</summary>
    Blink
}
