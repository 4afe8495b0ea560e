using UnityEngine;

/// <summary>
/// What a stage holds, counted from its map: an asset in Resources for each stage. A count below
/// zero is unknown.
/// </summary>
public class StageInfo : ScriptableObject
{
    // One count for each ItemType and each EnemyType, in the enum's order.
    [SerializeField]
    private int[] _itemCounts = new int[0];

    [SerializeField]
    private int[] _enemyCounts = new int[0];

    [SerializeField]
    private int _secretAreaCount = -1;

    [SerializeField]
    private int _secretItemCount = -1;

    [SerializeField]
    private int _checkpointCount = -1;

    public int SecretAreaCount => _secretAreaCount;

    public int SecretItemCount => _secretItemCount;

    public int CheckpointCount => _checkpointCount;

    public int GetItemCount(ItemType type)
    {
        return _itemCounts[(int)type];
    }

    public int GetEnemyCount(EnemyType type)
    {
        return _enemyCounts[(int)type];
    }

    /// <summary>
    /// Null for a stage that has none.
    /// </summary>
    public static StageInfo Get(int zone, int stage)
    {
        return Resources.Load<StageInfo>(string.Format("StageInfo/{0}-{1}", zone, stage));
    }
}
