using UnityEngine;

/// <summary>
/// One slanted move of the player in the air, as the inspector edits it. Only the player's state
/// machine, which is left out of the build, reads it.
/// </summary>
[System.Serializable]
public class MoveData
{
    [SerializeField]
    private float _angle;

    [SerializeField]
    private float _speed;

    [SerializeField]
    private float _acceleration;

    public MoveData(float angle, float speed, float acceleration)
    {
        _angle = angle;
        _speed = speed;
        _acceleration = acceleration;
    }
}
