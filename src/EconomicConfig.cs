using UnityEngine;

public class EconomicConfig : SingletonScriptableObject<EconomicConfig>
{
    /// <summary>
    /// Coins to continue from a checkpoint, by the deaths since it; the last price holds for more.
    /// </summary>
    [SerializeField]
    private int[] _checkpointCosts = { 50, 100, 200, 300, 500 };

    public int GetCheckpointCost(int index)
    {
        return _checkpointCosts[Mathf.Clamp(index, 0, _checkpointCosts.Length - 1)];
    }
}
