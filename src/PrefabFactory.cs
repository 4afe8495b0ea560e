using UnityEngine;

public class PrefabFactory : SingletonScriptableObject<PrefabFactory>
{
    [SerializeField]
    private GameObject _obstacle;

    // One visual prefab per ObstacleType, in the enum's order.
    [SerializeField]
    private GameObject[] _obstacles = new GameObject[0];

    public GameObject Obstacle { get { return _obstacle; } }

    public GameObject GetObstacle(ObstacleType type)
    {
        return _obstacles[(int)type];
    }
}
