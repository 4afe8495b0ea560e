// Part of the plain stand-in for the Unity engine.
namespace UnityEngine
{
    public enum SpriteMaskInteraction
    {
        None,
        VisibleInsideMask,
    }

    public class Renderer : Component
    {
        [SerializeField] private bool _enabled = true;
        [SerializeField] private int _sortingOrder;
        [SerializeField] private string _sortingLayerName = "Default";

        public bool enabled
        {
            get => _enabled;
            set => _enabled = value;
        }

        public int sortingOrder
        {
            get => _sortingOrder;
            set => _sortingOrder = value;
        }

        public string sortingLayerName
        {
            get => _sortingLayerName;
            set => _sortingLayerName = value;
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite _sprite;
        [SerializeField] private Color _color = Color.white;
        [SerializeField] private bool _flipX;
        [SerializeField] private SpriteMaskInteraction _maskInteraction;

        public Sprite sprite
        {
            get => _sprite;
            set => _sprite = value;
        }

        public Color color
        {
            get => _color;
            set => _color = value;
        }

        public bool flipX
        {
            get => _flipX;
            set => _flipX = value;
        }

        /// <summary>
        /// This property is write-only here, while Unity's can also be read.
        /// </summary>
        public SpriteMaskInteraction maskInteraction
        {
            set => _maskInteraction = value;
        }
    }

    public sealed class ParticleSystemRenderer : Renderer
    {
        [SerializeField] private SpriteMaskInteraction _maskInteraction;

        /// <summary>
        /// This property is write-only here, while Unity's can also be read.
        /// </summary>
        public SpriteMaskInteraction maskInteraction
        {
            set => _maskInteraction = value;
        }
    }
}
