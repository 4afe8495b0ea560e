// Part of the plain stand-in for the Unity engine.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] private Color _color = Color.white;
        [SerializeField] private Material _material;

        public Color color
        {
            get => _color;
            set => _color = value;
        }

        public Material material
        {
            // Unity returns its default material here when none is set; this stub returns null.
            get => _material;
            set => _material = value;
        }
    }

    public class Text : Graphic
    {
        [SerializeField] private string _text = "";

        public string text
        {
            get => _text;
            set => _text = value;
        }
    }

    public class Image : Graphic
    {
        [SerializeField] private Sprite _sprite;
        [SerializeField] private float _fillAmount = 1f;

        public Sprite sprite
        {
            get => _sprite;
            set => _sprite = value;
        }

        public float fillAmount
        {
            get => _fillAmount;
            set => _fillAmount = Mathf.Clamp01(value);
        }
    }
}
