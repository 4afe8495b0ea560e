/*
 * Turns a placeholder object in a level into a built obstacle, then deletes the placeholder. Start
 * creates a base obstacle at the same parent and position. It decides whether that obstacle needs
 * a trigger collider, then passes it to one Add method per obstacle kind. Each Add method builds
 * sprites from the type's prefab and sizes the box in tile units, with its top-left corner at the
 * obstacle origin. Obstacles left without a collider become plain decoration that copies the
 * spawner's scale. GetColliderSizeAndOffset repeats the same box math without building anything,
 * so both must be changed together.
 */
using UnityEngine;

public class ObstacleSpawner : MonoBehaviour
{
    /// <summary>
    /// World units cut from the pointed side of a spike box, so touching the tips does not count as
    /// a hit.
    /// </summary>
    private static readonly float SpikeTopPadding = 0.225f;
    private static readonly float LaserWidth = 0.5f;

    /// <summary>
    /// Handed straight to GearController.Construct together with the color, length and orientation.
    /// </summary>
    private static readonly float GearAngleOffset = 30;
    private static readonly float GearSpeed = 90;

    /// <summary>
    /// World units cut from the top of a water box.
    /// </summary>
    private static readonly float WaterTopPadding = 0.225f;

    /// <summary>
    /// Scale applied to each blade's spinning child in a grid of blades.
    /// </summary>
    private static readonly float BladeScale = 0.8f;

    [SerializeField]
    private ObstacleType _type;

    [SerializeField]
    private LaserState _laserState;

    [SerializeField, InspectorName("Map Layer")]
    private int _layer;

    [SerializeField]
    private Direction _direction = Direction.Up;

    /// <summary>
    /// Tile count along the obstacle's main axis. _length2 is the second axis and is read only by
    /// water and blades.
    /// </summary>
    [SerializeField]
    private int _length = 1;

    [SerializeField]
    private int _length2 = 1;

    [SerializeField]
    private Color _color = Color.white;

    [SerializeField]
    private bool _collidable = true;

    public ObstacleType ObstacleType
    {
        get { return _type; }
    }

    private void Start()
    {
        // Create obstacle
        ObstacleBehaviour obstacle = PrefabFactory.Instance.Obstacle.Create(transform.parent, transform.position).GetComponent<ObstacleBehaviour>();
        obstacle.name = gameObject.name;
        obstacle.Construct(_type);

        // Add collider
        bool hasCollider = _collidable;
        if(!hasCollider && _type.IsLaser())
        {
            // Collider is necessary for lasers
            hasCollider = true;
        }

        BoxCollider2D collider = null;
        if(hasCollider)
        {
            // The box is a trigger, so it reports overlaps without blocking movement.
            collider = obstacle.gameObject.GetOrAddComponent<BoxCollider2D>();
            collider.isTrigger = true;
        }
        else
        {
            obstacle.gameObject.RemoveComponent<BoxCollider2D>();
        }

        int sortingOrder = SortingOrder.GetSortingOrder(_layer);
        if(_type.IsSpike())
        {
            AddSpike(obstacle, sortingOrder, collider);
        }
        else if(_type == ObstacleType.Gear)
        {
            AddGear(obstacle, sortingOrder, collider);
        }
        else if(_type.IsWater())
        {
            AddWater(obstacle, sortingOrder, collider);
        }
        else if(_type == ObstacleType.Blade)
        {
            AddBlade(obstacle, sortingOrder, collider);
        }
        else if(_type.IsLaser())
        {
            AddLaser(obstacle, sortingOrder, collider);
        }

        // Only obstacles with a collider keep ObstacleBehaviour and receive the spawner's
        // components. The others are untagged and lose the behaviour.
        if(hasCollider)
        {
            obstacle.gameObject.AddSpawnerComponents(this);
        }
        else
        {
            obstacle.gameObject.tag = "Untagged";
            obstacle.gameObject.RemoveComponent<ObstacleBehaviour>();
            obstacle.transform.localScale = transform.localScale;
        }

        // Runs last, after the obstacle has read every field it needs.
        Destroy(gameObject);
    }

    private void AddSpike(ObstacleBehaviour obstacle, int sortingOrder, BoxCollider2D collider)
    {
        GameObject sprite = PrefabFactory.Instance.GetObstacle(_type).Create(obstacle.transform);
        sprite.name = "Sprite";
        HTiledBorderSprite2 tiledSprite = sprite.GetComponent<HTiledBorderSprite2>();
        tiledSprite.Count = _length;
        tiledSprite.SortingOrder = sortingOrder;
        tiledSprite.Color = _color;

        float rotation = 0;
        float rotationOffsetX = 0;
        float rotationOffsetY = 0;

        // Up needs no rotation. Each rotation is paired with a shift that keeps the strip inside
        // the tile area below and to the right of the origin. For example, Down turns it 180
        // degrees and moves it _length tiles right and one tile down.
        if(_direction == Direction.Left)
        {
            rotation = 90;
            rotationOffsetY = -_length * Configs.TileHeight;
        }
        else if(_direction == Direction.Right)
        {
            rotation = -90;
            rotationOffsetX = Configs.TileWidth;
        }
        else if(_direction == Direction.Down)
        {
            rotation = 180;
            rotationOffsetX = _length * Configs.TileWidth;
            rotationOffsetY = -Configs.TileHeight;
        }

        sprite.transform.localRotation = Quaternion.Euler(0, 0, rotation);
        sprite.transform.localPosition = new Vector3(rotationOffsetX, rotationOffsetY, 0);

        if(collider != null)
        {
            float width = Configs.TileWidth;
            float height = Configs.TileHeight;

            float offsetX = 0;
            float offsetY = 0;


            // Each box is centred half its size right and down. Up gives a box one padding
            // shorter, pushed down by that padding. With _length 3 that is 3 * TileWidth by
            // TileHeight - 0.225, with its top 0.225 below the origin.
            if(_direction == Direction.Up)
            {
                width = _length * Configs.TileWidth;
                height = Configs.TileHeight - SpikeTopPadding;
                offsetX = width * 0.5f;
                offsetY = -height * 0.5f - SpikeTopPadding;
            }
            else if(_direction == Direction.Down)
            {
                width = _length * Configs.TileWidth;
                height = Configs.TileHeight - SpikeTopPadding;
                offsetX = width * 0.5f;
                offsetY = -height * 0.5f;
            }
            else if(_direction == Direction.Left)
            {
                // Left-pointing spikes move the box right by the padding; right-pointing ones keep
                // it at the origin and lose the strip on their far side.
                width = Configs.TileWidth - SpikeTopPadding;
                height = _length * Configs.TileHeight;
                offsetX = width * 0.5f + SpikeTopPadding;
                offsetY = -height * 0.5f;
            }
            else if(_direction == Direction.Right)
            {
                width = Configs.TileWidth - SpikeTopPadding;
                height = _length * Configs.TileHeight;
                offsetX = width * 0.5f;
                offsetY = -height * 0.5f;
            }

            // Set collider
            ColliderHelper.Set(collider, width, height, offsetX, offsetY);
        }
    }

    private void AddGear(ObstacleBehaviour obstacle, int sortingOrder, BoxCollider2D collider)
    {
        // An empty holder; GearController.Construct builds the gear visuals inside it from the
        // type's prefab.
        GameObject sprite = new GameObject("Sprite");
        sprite.transform.SetParent(obstacle.transform);
        sprite.transform.localPosition = Vector3.zero;

        bool isHorizontal = _direction.IsHorizontal();

        GearController gear = sprite.AddComponent<GearController>();
        gear.Construct(PrefabFactory.Instance.GetObstacle(_type), _color, _length, GearAngleOffset, GearSpeed, isHorizontal, sortingOrder);

        if(collider != null)
        {
            float width = Configs.TileWidth;
            float height = Configs.TileHeight;

            // A horizontal direction stretches the box down by _length tiles. Any other direction
            // stretches it to the right.
            if(isHorizontal)
            {
                height *= _length;
            }
            else
            {
                width *= _length;
            }

            ColliderHelper.Set(collider, width, height, width * 0.5f, -height * 0.5f);
        }
    }

    private void AddWater(ObstacleBehaviour obstacle, int sortingOrder, BoxCollider2D collider)
    {
        // Width counts _length columns and height counts _length2 rows, both converted to world
        // units.
        float width = _length * Configs.TileWidth;
        float height = _length2 * Configs.TileHeight;
        GameObject sprite = PrefabFactory.Instance.GetObstacle(_type).Create(obstacle.transform);
        sprite.name = "Sprite";

        WaterController water = sprite.GetComponent<WaterController>();
        water.Construct(width, height, sortingOrder, _color);

        if(collider != null)
        {
            // Set collider
            height = height - WaterTopPadding;
            // The box loses WaterTopPadding at the top, so the top edge of the surface row stays
            // outside it.
            ColliderHelper.Set(collider, width, height, width * 0.5f, -height * 0.5f - WaterTopPadding);
        }
    }

    private void AddBlade(ObstacleBehaviour obstacle, int sortingOrder, BoxCollider2D collider)
    {
        // The prefab itself, cloned once per cell by Create below.
        GameObject sprite = PrefabFactory.Instance.GetObstacle(_type);

        float constantOffsetX = Configs.TileWidth * 0.5f;
        float constantOffsetY = -Configs.TileHeight * 0.5f;

        Vector3 offset = new Vector3(constantOffsetX, constantOffsetY, 0);

        // A single blade goes on the layer that ignores items and bullets and needs no mirroring.
        if(_length == 1 && _length2 == 1)
        {
            obstacle.gameObject.layer = LayerMasks.LayerIgnoreItemAndBullet;

            GameObject item = sprite.Create(obstacle.transform);
            item.name = "Sprite";
            item.transform.localPosition = offset;
            item.AddSortingOrder(sortingOrder);
            item.SetColor(_color);
        }
        else
        {
            bool isHorizontalSpin = false;
            bool isVerticalSpin = false;

            // Makes a checkerboard. isVerticalSpin flips after every cell, and each row starts
            // from the opposite value of the row before. For 3 by 2 blades, row one is normal,
            // mirrored, normal and row two is mirrored, normal, mirrored.
            for(int row = 0; row < _length2; row++)
            {
                for(int column = 0; column < _length; column++)
                {
                    GameObject item = sprite.Create(obstacle.transform);
                    item.name = "Sprite";
                    item.transform.localPosition = offset;
                    item.AddSortingOrder(sortingOrder);
                    item.SetColor(_color);

                    Spin spin = item.GetComponentInChildren<Spin>();
                    if(isVerticalSpin)
                    {
                        // A mirrored blade spins the opposite way and is flipped on x.
                        spin.Speed *= -1;
                        spin.transform.localScale = new Vector3(-BladeScale, BladeScale, 1);
                    }
                    else
                    {
                        spin.transform.localScale = new Vector3(BladeScale, BladeScale, 1);
                    }
                    offset.x += Configs.TileWidth;

                    isVerticalSpin = !isVerticalSpin;
                }

                // Back to the first column, one tile lower.
                offset.x = constantOffsetX;
                offset.y -= Configs.TileHeight;

                isHorizontalSpin = !isHorizontalSpin;
                isVerticalSpin = isHorizontalSpin;
            }
        }

        if(collider != null)
        {
            float width = Configs.TileWidth * _length;
            float height = Configs.TileHeight * _length2;

            ColliderHelper.Set(collider, width, height, width * 0.5f, -height * 0.5f);
        }
    }

    private void AddLaser(ObstacleBehaviour obstacle, int sortingOrder, BoxCollider2D collider)
    {
        obstacle.gameObject.layer = LayerMasks.LayerIgnoreItemAndBullet;
        GameObject sprite = PrefabFactory.Instance.GetObstacle(_type).Create(obstacle.transform);
        sprite.name = "Sprite";

        // A vertical direction counts the beam in tile widths, so its box spans _length columns.
        // It is a LaserWidth-tall band centred on the first row. Otherwise the box spans _length
        // rows and is centred on the first column.
        bool isVertical = _direction.IsVertical();
        float cellSize = isVertical ? Configs.TileWidth : Configs.TileHeight;

        LaserController laser = sprite.GetComponent<LaserController>();
        laser.Construct(_laserState, _length * cellSize, isVertical, sortingOrder);

        if(collider != null)
        {
            // Set collider
            float width;
            float height;
            float offsetX;
            float offsetY;

            if(isVertical)
            {
                width = Configs.TileWidth * _length;
                height = LaserWidth;
                offsetX = width * 0.5f;
                offsetY = -Configs.TileHeight * 0.5f;
            }
            else
            {
                width = LaserWidth;
                height = Configs.TileHeight * _length;
                offsetX = Configs.TileWidth * 0.5f;
                offsetY = -height * 0.5f;
            }

            ColliderHelper.Set(collider, width, height, offsetX, offsetY);
        }
    }

    /// <summary>
    /// Fills the four out values with the same box the matching Add method would build. Spikes with
    /// any other direction, and types with no Add method, get a single tile centred half a tile
    /// right and down.
    /// </summary>
    public void GetColliderSizeAndOffset(out float width, out float height, out float offsetX, out float offsetY)
    {
        width = Configs.TileWidth;
        height = Configs.TileHeight;

        if(_type.IsSpike())
        {
            if(_direction == Direction.Up)
            {
                width *= _length;
                height -= SpikeTopPadding;
                offsetX = width * 0.5f;
                offsetY = -height * 0.5f - SpikeTopPadding;
            }
            else if(_direction == Direction.Down)
            {
                width *= _length;
                height -= SpikeTopPadding;
                offsetX = width * 0.5f;
                offsetY = -height * 0.5f;
            }
            else if(_direction == Direction.Left)
            {
                width -= SpikeTopPadding;
                height *= _length;
                offsetX = width * 0.5f + SpikeTopPadding;
                offsetY = -height * 0.5f;
            }
            else if(_direction == Direction.Right)
            {
                width -= SpikeTopPadding;
                height *= _length;
                offsetX = width * 0.5f;
                offsetY = -height * 0.5f;
            }
            else
            {
                offsetX = width * 0.5f;
                offsetY = -height * 0.5f;
            }
        }
        else if(_type == ObstacleType.Gear)
        {
            bool isHorizontal = _direction.IsHorizontal();
            if(isHorizontal)
            {
                height *= _length;
            }
            else
            {
                width *= _length;
            }
            offsetX = width * 0.5f;
            offsetY = -height * 0.5f;
        }
        else if(_type.IsWater())
        {
            width *= _length;
            // Water height counts _length2 rows less the top padding, e.g. 3 rows give 3 *
            // TileHeight - 0.225.
            height = height * _length2 - WaterTopPadding;
            offsetX = width * 0.5f;
            offsetY = -height * 0.5f - WaterTopPadding;
        }
        else if(_type == ObstacleType.Blade)
        {
            width *= _length;
            height *= _length2;
            offsetX = width * 0.5f;
            offsetY = -height * 0.5f;
        }
        else if(_type.IsLaser())
        {
            bool isVertical = _direction.IsVertical();
            if(isVertical)
            {
                width *= _length;
                height = LaserWidth;
                offsetX = width * 0.5f;
                offsetY = -Configs.TileHeight * 0.5f;
            }
            else
            {
                width = LaserWidth;
                height *= _length;
                offsetX = Configs.TileWidth * 0.5f;
                offsetY = -height * 0.5f;
            }
        }
        else
        {
            // Default
            offsetX = width * 0.5f;
            offsetY = -height * 0.5f;
        }
    }
}
