using UnityEngine;

public class ObstacleBehaviour : MonoBehaviour
{
}
