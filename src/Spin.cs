using UnityEngine;

/// <summary>
/// Turns its object about z at Speed degrees a second.
/// </summary>
public class Spin : MonoBehaviour
{
    [SerializeField]
    private float _speed;

    public float Speed
    {
        get { return _speed; }
        set { _speed = value; }
    }

    private void Update()
    {
        transform.localRotation = transform.localRotation * Quaternion.Euler(0, 0, _speed * Time.deltaTime);
    }
}
