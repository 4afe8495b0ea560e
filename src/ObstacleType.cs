/// <summary>
/// The kinds of obstacle a level marker can spawn. Each one's prefab is PrefabFactory.GetObstacle.
/// </summary>
public enum ObstacleType
{
    Spike,
    Gear,
    Water,
    Blade,
    Laser
}
