using UnityEngine;

public class PrefabFactory : SingletonScriptableObject<PrefabFactory>
{
    /// <summary>
    /// One enemy prefab for each EnemyType, in the enum's order.
    /// </summary>
    [SerializeField]
    private GameObject[] _enemies;

    public GameObject GetEnemy(EnemyType type)
    {
        return _enemies[(int)type];
    }
}
