// Part of the plain stand-in for the Unity engine.
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        [SerializeField] private float _orthographicSize = 5f;

        public static Camera main => Engine.LiveComponents().OfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        private float UnitsPerPixel => 2f * _orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var origin = transform.position;
            return new Vector3(
                origin.x + (position.x - Screen.width / 2f) * UnitsPerPixel,
                origin.y + (position.y - Screen.height / 2f) * UnitsPerPixel,
                origin.z + position.z);
        }
    }
}
