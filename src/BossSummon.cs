using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class BossSummon : MonoBehaviour {
    [Serializable]
    public class EnemySummonPoint {
        [SerializeField] private EnemySpawner _enemySpawner;
        [SerializeField] private EnemyType _enemyType;

        public EnemySummonPoint(EnemySpawner spawner, EnemyType type) {
            _enemySpawner = spawner;
            _enemyType = type;
        }

        public EnemySpawner EnemySpawner { get { return _enemySpawner; } }
        public EnemyType EnemyType { get { return _enemyType; } }
    }

    [Serializable]
    public class EnemySummon {
        [SerializeField] private EnemyType _type;
        [SerializeField] private int _amount = 1;
        [SerializeField] private int _level = 1;
        private int _summonCount;

        public EnemySummon(EnemyType type, int level, int amount) {
            _type = type;
            _level = level;
            _amount = amount;
        }

        public EnemyType Type { get { return _type; } }
        public int Amount { get { return _amount; } }
        public int Level { get { return _level; } }
        public int NumAvailable { get { return _amount - _summonCount; } }

        public bool IsReachLimit() {
            return _summonCount >= _amount;        
        }

        public void Summon() {
            ++_summonCount;
        }

        public void Reset() {
            _summonCount = 0;
        }
    }

    private static BossSummon _instance;
    public static BossSummon Instance { get { return _instance; } }

    [Header("Summon Properties")]
    [SerializeField] private int _maxSummon;

    public EnemySummon[] enemySummon;

    [InspectorButton("AddSpawnPoint", 200)]
    public bool addSpawnPoint;

    private List<EnemySummonPoint> _summonPoints = new List<EnemySummonPoint>();
    private List<Enemy> _enemySummoned = new List<Enemy>();

    public int MaxSummon { get { return _maxSummon; } set { _maxSummon = value; } }
    public bool CanSummon { get { return NumSummoned() < _maxSummon; } }

    private void Awake() {
#if UNITY_EDITOR
        if (Application.isPlaying) {
#endif
            if (_instance != null) {
                return;
            }

            _instance = this;

            Messenger.AddListener<Enemy>(EventID.EnemyDied, OnEnemyDied);
#if UNITY_EDITOR        
        }
#endif
        var spawnPoints = GetComponentsInChildren<EnemySpawner>();
        for (int i = 0; i < spawnPoints.Length; ++i) {
            _summonPoints.Add(new EnemySummonPoint(spawnPoints[i], spawnPoints[i].EnemyType));
        }
        for (int i = 0; i < spawnPoints.Length; ++i) {
            spawnPoints[i].SpawnCallback = OnSpawn;
        }        
    }

    private void OnDestroy() {
        _instance = null;
        Messenger.RemoveListener<Enemy>(EventID.EnemyDied, OnEnemyDied);
    }

    public void AddSpawnPoint() {
        int index = transform.childCount;
        GameObject spawner = Instantiate<GameObject>(SingletonScriptableObject<DebugFactory>.Instance.EnemySpawner);
        spawner.name = "SpawnPoint-" + index.ToString();
        spawner.transform.SetParent(transform);
        spawner.transform.localPosition = Vector3.zero;
    }

    public void Summon(bool forceSummon = false) {
        int max = 1;
        if (!forceSummon) {
            max = Mathf.Clamp(_summonPoints.Count, 1, _maxSummon - NumSummoned());
        }

        int[] pointIndices = new int[_summonPoints.Count];
        for (int i = 0; i < _summonPoints.Count; ++i) {
            pointIndices[i] = i;
        }
        pointIndices.Shuffle();
        for (int i = 0; i < max; ++i) {
            var enemySummon = GetRandomEnemy();
            var summonPoint = _summonPoints[pointIndices[i]];
            if (summonPoint.EnemyType == EnemyType.None || summonPoint.EnemyType == enemySummon.Type) {
                SummonEnemy(summonPoint, enemySummon);
            } else {
                for (int j = i + 1; j < _summonPoints.Count; ++j) {
                    summonPoint = _summonPoints[pointIndices[j]];
                    if (summonPoint.EnemyType == EnemyType.None || summonPoint.EnemyType == enemySummon.Type) {
                        SummonEnemy(summonPoint, enemySummon);
                        int tmp = pointIndices[j];
                        pointIndices[j] = pointIndices[i];
                        pointIndices[i] = tmp;
                        break;
                    }
                }
            }
        }
    }

    public void Summon(Vector3 position, EnemyType type, int level, DifficultType difficultType) {
        var spawner = _summonPoints[0].EnemySpawner;
        spawner.transform.position = position;
        spawner.EnemyType = type;
        spawner.EnemyLevel = level;
        spawner.DifficultType = difficultType;
        spawner.OnStart();
    }

    public void Summon(Vector3 position, bool forceSummon) {
        // Every point is moved there, as the shuffled summon may pick any of them.
        foreach (var summonPoint in _summonPoints) {
            summonPoint.EnemySpawner.transform.position = position;
        }
        Summon(forceSummon);
    }

    private void SummonEnemy(EnemySummonPoint summonPoint, EnemySummon enemySummon) {
        enemySummon.Summon();
        summonPoint.EnemySpawner.EnemyLevel = enemySummon.Level;
        summonPoint.EnemySpawner.EnemyType = enemySummon.Type;
        summonPoint.EnemySpawner.OnStart();
    }

    private int NumSummoned() {
        return _enemySummoned.Count;
    }

    private void OnSpawn(EnemySpawner spawner, Enemy enemy) {
        _enemySummoned.Add(enemy);
    }

    private EnemySummon GetRandomEnemy() {
        int sum = 0;
        for (int i = 0; i < enemySummon.Length; ++i) {
            sum += enemySummon[i].NumAvailable;
        }
        if (sum <= 0) {
            for (int i = 0; i < enemySummon.Length; ++i) {
                enemySummon[i].Reset();
            }
            return GetRandomEnemy();
        }
        int rand = UnityEngine.Random.Range(1, sum + 1);
        for (int i = 0; i < enemySummon.Length; ++i) {
            rand -= enemySummon[i].NumAvailable;
            if (rand <= 0) {
                return enemySummon[i];
            }
        }
        return enemySummon[enemySummon.Length - 1];        
    }

    public void KillAll() {
        for (int i = 0; i < _summonPoints.Count; ++i) {
            _summonPoints[i].EnemySpawner.Stop();
        }        
        for (int i = _enemySummoned.Count - 1; i >= 0 ; --i) {
            if (!_enemySummoned[i].Died) {
                _enemySummoned[i].OnDamaged(MainGame.MainPlayer, 9999, 9999, HDirection.Left);
            }
        }
    }

    private void OnEnemyDied(Enemy enemy) {
        _enemySummoned.Remove(enemy);
    }
}
