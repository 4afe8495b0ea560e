public class Player : Entity
{
    private void Awake()
    {
        MainGame.MainPlayer = this;
    }

    /// <summary>
    /// Heroes have their special skill from the start; the others once they have learnt it.
    /// </summary>
    public static bool SpecialSkillAvailable => GamePrefs.PlayerType.IsHero() || SkillType.SpecialSkill.GetLevel() > 0;
}
