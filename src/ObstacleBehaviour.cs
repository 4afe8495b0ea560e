/*
 * Splashes the water component on this object or its children at the point where anything enters
 * the obstacle's trigger, once Construct has set the obstacle's type.
 */
using UnityEngine;

public class ObstacleBehaviour : MonoBehaviour
{
    /// <summary>
    /// Until Construct runs, this holds Spike, the enum's first value, so nothing splashes.
    /// </summary>
    private ObstacleType _type;

    public void Construct(ObstacleType type)
    {
        _type = type;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Whatever falls into water splashes where it enters.
        if (_type.IsWater())
        {
            GetComponentInChildren<WaterController>().Splash(other.transform.position);
        }
    }
}
