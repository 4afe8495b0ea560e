public enum SoundType
{
    /// <summary>Played on the sound's own source, cutting its last play short.</summary>
    Single,
    /// <summary>Played as a new one-shot, over any earlier play of the same sound.</summary>
    New
}
