using UnityEngine;

/// <summary>
/// A range of floats, edited in the inspector as one slider with two handles.
/// </summary>
[System.Serializable]
public struct RangedFloat
{
    [SerializeField]
    private float _min;

    [SerializeField]
    private float _max;

    public float Min => _min;

    public float Max => _max;
}
