// Part of the plain stand-in for the Unity engine.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        [SerializeField] private Vector2 _sizeDelta;

        internal RectTransform()
        {
        }

        public Vector2 sizeDelta
        {
            get => _sizeDelta;
            set => _sizeDelta = value;
        }
    }
}
