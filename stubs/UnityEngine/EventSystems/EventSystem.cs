// Part of the plain stand-in for the Unity engine.
namespace UnityEngine.EventSystems
{
    // Only so that `using UnityEngine.EventSystems;` compiles; the game uses nothing from it.
    public class UIBehaviour : MonoBehaviour
    {
    }
}
