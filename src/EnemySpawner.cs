using System;
using UnityEngine;

/// <summary>
/// Spawns an enemy of its type and level at its place, from the game's prefab for that type, and
/// hands each one to SpawnCallback. Once stopped it spawns no more.
/// </summary>
public class EnemySpawner : MonoBehaviour
{
    [SerializeField] private EnemyType _enemyType;
    [SerializeField] private int _enemyLevel = 1;
    [SerializeField] private DifficultType _difficultType;

    private bool _stopped;

    public EnemyType EnemyType { get { return _enemyType; } set { _enemyType = value; } }
    public int EnemyLevel { get { return _enemyLevel; } set { _enemyLevel = value; } }
    public DifficultType DifficultType { get { return _difficultType; } set { _difficultType = value; } }
    public Action<EnemySpawner, Enemy> SpawnCallback { get; set; }

    public void OnStart()
    {
        if (_stopped)
        {
            return;
        }
        Enemy enemy = PrefabFactory.Instance.GetEnemy(_enemyType).Create(transform.position).GetComponent<Enemy>();
        enemy.Level = _enemyLevel;
        SpawnCallback?.Invoke(this, enemy);
    }

    public void Stop()
    {
        _stopped = true;
    }
}
