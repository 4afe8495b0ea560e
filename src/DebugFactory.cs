/*
 * A SingletonScriptableObject asset that holds a single enemy spawner GameObject.
 */
using UnityEngine;

public class DebugFactory : SingletonScriptableObject<DebugFactory>
{
    [SerializeField]
    private GameObject _enemySpawner;

    public GameObject EnemySpawner { get { return _enemySpawner; } }
}
