/// <summary>
/// The game's sounds. Each one's clip is the AudioClip in Resources at "Sounds/" and its name.
/// </summary>
public enum SoundID
{
    None,
    WaterSplash,
    StoneHit
}
