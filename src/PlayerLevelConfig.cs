using UnityEngine;

/// <summary>
/// The player's levels, from level 1, and the effect sets they show.
/// </summary>
public class PlayerLevelConfig : SingletonScriptableObject<PlayerLevelConfig>
{
    [SerializeField]
    [Element("Level")]
    private PlayerLevelData[] _levels =
    {
        new PlayerLevelData(3, 3, 20),
        new PlayerLevelData(4, 3, 25),
        new PlayerLevelData(4, 4, 30),
        new PlayerLevelData(5, 4, 35),
        new PlayerLevelData(5, 5, 40)
    };

    [SerializeField]
    private PlayerEffectConfig[] _effectConfigs = { new PlayerEffectConfig() };

    public PlayerLevelData GetLevelData(int level)
    {
        return _levels[level - 1];
    }

    public PlayerEffectConfig GetEffectConfig(int level)
    {
        return _effectConfigs[GetLevelData(level).EffectConfigIndex];
    }

    [SerializeField]
    private int _starsPerLevel = 5;

    public int MaxLevel => _levels.Length;

    /// <summary>
    /// The stars that take the player from one level to the next.
    /// </summary>
    public int StarsPerLevel => _starsPerLevel;
}
