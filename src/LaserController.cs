using UnityEngine;

/// <summary>
/// A laser beam stretched over a length from the top-left tile. A blinking laser fires and rests
/// in turns, and its obstacle's hit box goes on and off with the beam.
/// </summary>
public class LaserController : MonoBehaviour
{
    private static readonly float BlinkTime = 1f;

    [SerializeField]
    private SpriteRenderer _beam;

    private LaserState _state;
    private Collider2D _collider;
    private float _time;

    public void Construct(LaserState state, float length, bool isVertical, int sortingOrder)
    {
        _state = state;
        _collider = GetComponentInParent<Collider2D>();
        _beam.sortingOrder += sortingOrder;
        _beam.transform.SetScaleX(length / _beam.sprite.GetWidth());

        // The beam sprite lies along x. For Up/Down it runs through the first tile row; otherwise
        // it is turned to run down the first tile column.
        if (isVertical)
        {
            _beam.transform.localPosition = new Vector3(length * 0.5f, -Configs.TileHeight * 0.5f, 0);
        }
        else
        {
            _beam.transform.localPosition = new Vector3(Configs.TileWidth * 0.5f, -length * 0.5f, 0);
            _beam.transform.localRotation = Quaternion.Euler(0, 0, 90);
        }
    }

    private void Update()
    {
        if (_state == LaserState.Blink)
        {
            _time += Time.deltaTime;
            bool firing = Mathf.Repeat(_time, BlinkTime * 2) < BlinkTime;
            _beam.enabled = firing;
            _collider.enabled = firing;
        }
    }
}
