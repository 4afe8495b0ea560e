using UnityEngine;

/// <summary>
/// A pair of effect prefabs: the one for a normal hit and the one for the last hit.
/// </summary>
[System.Serializable]
public struct DoubleGameObject
{
    [SerializeField]
    private GameObject _first;

    [SerializeField]
    private GameObject _last;

    public GameObject First => _first;

    public GameObject Last => _last;
}
