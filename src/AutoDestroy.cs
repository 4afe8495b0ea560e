using UnityEngine;

/// <summary>
/// Destroys its object once its effect has played.
/// </summary>
public class AutoDestroy : MonoBehaviour
{
    [SerializeField]
    private float _lifeTime = 1f;

    private void Start()
    {
        Destroy(gameObject, _lifeTime);
    }
}
