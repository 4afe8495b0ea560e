/*
 * Returns a mission's mini icon by indexing the array for its action with the target id; any
 * action that is not matched, Misc included, falls through to the misc array.
 */
using UnityEngine;

/// <summary>
/// The missions' small icons: for each action, one per target id.
/// </summary>
public class MissionSpriteFactory : SingletonScriptableObject<MissionSpriteFactory>
{
    [SerializeField]
    private Sprite[] _defeatIcons = new Sprite[4];

    [SerializeField]
    private Sprite[] _collectIcons = new Sprite[4];

    [SerializeField]
    private Sprite[] _skillIcons = new Sprite[8];

    [SerializeField]
    private Sprite[] _discoverIcons = new Sprite[2];

    [SerializeField]
    private Sprite[] _miscIcons = new Sprite[2];

    /// <summary>
    /// The target id is not range-checked: an id at or beyond the array's length throws, for
    /// example a discover id of 2 with the default size of 2.
    /// </summary>
    public Sprite GetMiniIcon(MissionAction action, int targetId)
    {
        switch (action)
        {
            case MissionAction.Defeat:
                return _defeatIcons[targetId];
            case MissionAction.Collect:
                return _collectIcons[targetId];
            case MissionAction.Skill:
                return _skillIcons[targetId];
            case MissionAction.Discover:
                return _discoverIcons[targetId];
        }
        return _miscIcons[targetId];
    }
}
