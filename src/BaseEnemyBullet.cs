using UnityEngine;

public abstract class BaseEnemyBullet : MonoBehaviour
{
    /// <summary>
    /// Ends the bullet before it hits anything.
    /// </summary>
    public abstract void Cancel();
}
