/// <summary>
/// The game's sounds. Each one's clip is the AudioClip in Resources at "Sounds/" and its name.
/// </summary>
public enum SoundID
{
    None,
    WaterSplash,
    StoneHit,
    PlayerJump,
    PlayerLanding,
    PlayerThrow,
    // One a special skill level, in order, up to Configs.SpecialSkillMaxLevel.
    AlexSkill01,
    AlexSkill02,
    AlexSkill03,
    AlexSkill04,
    AlexSkill05
}
