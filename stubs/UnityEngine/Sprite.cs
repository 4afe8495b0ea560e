// Part of the plain stand-in for the Unity engine.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        [SerializeField] private Rect _rect;
        [SerializeField] private float _pixelsPerUnit = 100f;

        private Sprite()
        {
        }

        internal void Set(Rect rect)
        {
            _rect = rect;
        }

        public Rect rect => _rect;
        public float pixelsPerUnit => _pixelsPerUnit;

        // Pivot at the centre, size in world units.
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(_rect.width / _pixelsPerUnit, _rect.height / _pixelsPerUnit, 0f));
    }
}
