/*
 * Sets up a water body from a size in world units and scrolls its two surface strips every frame.
 * Construct sizes the surface strips and the bottom fill and adds the caller's sorting order to
 * each part's own order. It spawns a bubble particle system stretched to the width and tints the
 * parts when a non-white color is given. Splash plays a sound and a splash effect at a given
 * position, tinted with _splashColor.
 */
using UnityEngine;

public class WaterController : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer _bottom;

    [SerializeField]
    private HAnimatedSprite _left;

    [SerializeField]
    private HAnimatedSprite _right;

    [SerializeField]
    private float _splashOffsetY;

    [SerializeField]
    private Color _bubbleColor = Color.white;

    [SerializeField]
    private Color _splashColor = Color.white;

    [SerializeField]
    private float _leftSpeed = -1;

    [SerializeField]
    private float _rightSpeed = 1;

    public void Construct(float width, float height, int sortingOrder, Color color)
    {
        _left.Width = width;
        _right.Width = width;

        // Minus top height (1 cell)
        height -= Configs.TileHeight;
        // The bottom fill is scaled to the width and the remaining height below the surface row.
        _bottom.transform.localScale = _bottom.GetScale(width, height);
        // Added to the order set on the prefab, so the parts keep their spacing on any layer.
        _bottom.sortingOrder += sortingOrder;
        _left.SortingOrder += sortingOrder;
        _right.SortingOrder += sortingOrder;

        int column = Mathf.RoundToInt(width / Configs.TileWidth);
        GameObject bubble = SingletonScriptableObject<EffectFactory>.Instance.WaterBubble.Create(transform);

        ParticleSystem particle = bubble.GetComponent<ParticleSystem>();
        ParticleSystem.EmissionModule emission = particle.emission;

        ParticleSystem.MinMaxCurve rateOverTime = emission.rateOverTime;
        // Emission scales with the number of columns, e.g. a prefab rate of 2 over 5 columns
        // becomes 10 per second. maxParticles is then rounded up to that rate.
        rateOverTime.constant *= column;
        emission.rateOverTime = rateOverTime;

        ParticleSystem.MainModule main = particle.main;
        main.maxParticles = Mathf.CeilToInt(rateOverTime.constant);

        ParticleSystem.ShapeModule shape = particle.shape;
        Vector3 scale = shape.scale;
        scale.x = width;
        shape.scale = scale;

        // Position at the middle of top of bottom
        bubble.transform.localPosition = new Vector3(width * 0.5f, -Configs.TileHeight * 2 + scale.z * 0.5f, 0);

        ParticleSystemRenderer particleRenderer = bubble.GetComponent<ParticleSystemRenderer>();
        // Bubbles sort one step above the right surface strip.
        particleRenderer.sortingOrder = _right.SortingOrder + 1;

        // Only RGB is compared, so a white color with any alpha leaves every part untinted.
        if(color.r != 1 || color.g != 1 || color.b != 1)
        {
            _left.Color = color;
            _right.Color = color;
            _bottom.color = _bottom.color * color;
            particle.SetStartColor(_bubbleColor * color);
        }
        else
        {
            particle.SetStartColor(_bubbleColor);
        }
    }

    public void Splash(Vector3 position)
    {
        SoundManager.PlaySound(SoundID.WaterSplash, SoundType.New);

        position.y += _splashOffsetY;
        // The effect is placed at the given position raised by _splashOffsetY; every particle
        // system inside it is then recolored.
        GameObject particle = EffectManager.PlayEffect(SingletonScriptableObject<EffectFactory>.Instance.WaterSplash, position, false);

        // Change color
        particle.transform.TraverseComponentsInChildren<ParticleSystem>(ps =>
        {
            ps.SetStartColor(_splashColor);
        });
    }

    private void Update()
    {
        // With the default speeds of -1 and 1, the two strips scroll in opposite directions.
        _left.Offset += _leftSpeed * Time.deltaTime;
        _right.Offset += _rightSpeed * Time.deltaTime;
    }
}
