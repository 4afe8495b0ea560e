/*
 * Checks how an ObstacleSpawner marker becomes an obstacle. The constructor builds a prefab for
 * each obstacle kind, plus the water effects, and places them as PrefabFactory and EffectFactory
 * resources. Marker sets up a spawner under a Map object, and after one frame the map's first
 * child is the obstacle that replaced it. Asserts compare child layout, sorting orders shifted by
 * the map layer, tint, timed motion and the trigger box against worked numbers for a marker at (2,
 * 5) with scale 2.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ObstacleTests : GameTest
{
    private static readonly Color Tint = new Color(1f, 0.5f, 0.25f, 1f);
    private static readonly Color BodyColor = new Color(0.5f, 1f, 1f, 1f);
    private static readonly Color BubbleColor = new Color(1f, 1f, 0.5f, 1f);
    private static readonly Color SplashColor = new Color(0.2f, 0.4f, 0.6f, 1f);
    private static readonly Vector3 MarkerPosition = new Vector3(2, 5, 0);
    /// <summary>
    /// Expected sorting orders add this to each prefab's own order; for example, the gear's 2
    /// becomes 36.
    /// </summary>
    private static readonly int Order = 34; // map layer 1

    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets freshly made prefabs and
    /// resources.
    /// </summary>
    public ObstacleTests()
    {
        GameObject obstacle = Host.CreatePrefab("Obstacle");
        obstacle.AddComponent<ObstacleBehaviour>();
        obstacle.tag = "Obstacle";

        GameObject spike = Host.CreatePrefab("Spike");
        Set(spike.AddComponent<HTiledBorderSprite2>(), "_sprite", Host.CreateSprite("spike", 100, 100));

        GameObject gear = Host.CreatePrefab("Gear");
        gear.AddComponent<SpriteRenderer>().sortingOrder = 2;

        GameObject water = Host.CreatePrefab("Water");
        WaterController controller = water.AddComponent<WaterController>();
        SpriteRenderer bottom = Child(water, "Bottom", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        bottom.sprite = Host.CreateSprite("body", 200, 50);
        bottom.sortingOrder = 1;
        bottom.color = BodyColor;
        Set(controller, "_bottom", bottom);
        // The Left strip gets sorting order 2 and the Right strip gets 3.
        for (int i = 0; i < 2; i++)
        {
            HAnimatedSprite strip = Child(water, i == 0 ? "Left" : "Right", typeof(HAnimatedSprite)).GetComponent<HAnimatedSprite>();
            Set(strip, "_sortingOrder", 2 + i);
            Set(controller, i == 0 ? "_left" : "_right", strip);
        }
        // The water test expects a splash 0.3 above the entering body, so a ball at (4, 4) gives a
        // splash at (4, 4.3).
        Set(controller, "_splashOffsetY", 0.3f);
        Set(controller, "_bubbleColor", BubbleColor);
        Set(controller, "_splashColor", SplashColor);

        GameObject blade = Host.CreatePrefab("Blade");
        GameObject saw = Child(blade, "Saw", typeof(SpriteRenderer), typeof(Spin));
        Set(saw.GetComponent<Spin>(), "_speed", 180f);

        GameObject laser = Host.CreatePrefab("Laser");
        SpriteRenderer beam = Child(laser, "Beam", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        beam.sprite = Host.CreateSprite("beam", 50, 50);
        Set(laser.AddComponent<LaserController>(), "_beam", beam);

        PrefabFactory prefabs = ScriptableObject.CreateInstance<PrefabFactory>();
        Set(prefabs, "_obstacle", obstacle);
        Set(prefabs, "_obstacles", new[] { spike, gear, water, blade, laser });
        Host.PlaceResource("PrefabFactory", prefabs);

        GameObject bubble = Host.CreatePrefab("Bubble");
        // The bubble rate is expected to scale with water width: 0.3 times a width of 4 gives 1.2.
        Set(bubble.AddComponent<ParticleSystem>(), "_rateOverTime", 0.3f);
        bubble.AddComponent<ParticleSystemRenderer>();
        GameObject splash = Host.CreatePrefab("Splash");
        Child(splash, "Drops", typeof(ParticleSystem));
        Child(splash, "Foam", typeof(ParticleSystem));
        EffectFactory effects = ScriptableObject.CreateInstance<EffectFactory>();
        Set(effects, "_waterBubble", bubble);
        Set(effects, "_waterSplash", splash);
        Host.PlaceResource("EffectFactory", effects);
    }

    /// <summary>
    /// Each call makes its own Map. The marker is configured while inactive, with scale (2, 2, 1)
    /// and layer 1, and is activated last.
    /// </summary>
    private static ObstacleSpawner Marker(ObstacleType type, Direction direction, int length, int length2 = 1, bool collidable = true, LaserState laser = LaserState.On)
    {
        GameObject map = new GameObject("Map");
        GameObject go = Inactive("Marker");
        go.transform.SetParent(map.transform);
        go.transform.position = MarkerPosition;
        go.transform.localScale = new Vector3(2, 2, 1);
        ObstacleSpawner spawner = go.AddComponent<ObstacleSpawner>();
        Set(spawner, "_type", type);
        Set(spawner, "_direction", direction);
        Set(spawner, "_length", length);
        Set(spawner, "_length2", length2);
        Set(spawner, "_color", Tint);
        Set(spawner, "_collidable", collidable);
        Set(spawner, "_layer", 1);
        Set(spawner, "_laserState", laser);
        go.SetActive(true);
        return spawner;
    }

    /// <summary>
    /// After one frame, the map's first child is taken as the spawned obstacle.
    /// </summary>
    private static GameObject Spawn(ObstacleType type, Direction direction, int length, int length2 = 1, bool collidable = true, LaserState laser = LaserState.On)
    {
        Transform map = Marker(type, direction, length, length2, collidable, laser).transform.parent;
        Host.Frame(0.1f);
        return map.GetChild(0).gameObject;
    }

    private static void AssertBox(GameObject obstacle, float width, float height, float offsetX, float offsetY)
    {
        BoxCollider2D box = obstacle.GetComponent<BoxCollider2D>();
        Assert.True(box.isTrigger);
        AssertNear(new Vector3(width, height, 0), box.size);
        AssertNear(new Vector3(offsetX, offsetY, 0), box.offset);
    }

    /// <summary>
    /// Compares by a distance below 1e-4, so float rounding still passes; the message shows both
    /// vectors.
    /// </summary>
    private static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 1e-4f, expected + " != " + actual);
    }

    /// <summary>
    /// Up trace: the box spans y -1 to -0.225 at the bottom of the one-unit row, giving height
    /// 0.775 and offset y -0.6125. Down moves it to -0.775 to 0, offset -0.3875, and Left and Right
    /// do the same along x.
    /// </summary>
    [Theory]
    [InlineData(Direction.Up, 0, 0, 0, 3, 0.775f, 1.5f, -0.6125f)]
    [InlineData(Direction.Down, 180, 3, -1, 3, 0.775f, 1.5f, -0.3875f)]
    [InlineData(Direction.Left, 90, 0, -3, 0.775f, 3, 0.6125f, -1.5f)]
    [InlineData(Direction.Right, 270, 1, 0, 0.775f, 3, 0.3875f, -1.5f)]
    public void SpikeMarkerBecomesAnObstacleWithItsStripAndBox(Direction direction, float angle, float x, float y, float width, float height, float offsetX, float offsetY)
    {
        ObstacleSpawner marker = Marker(ObstacleType.Spike, direction, 3);
        // A Spin on the marker is expected to carry over, with its speed of 45, to the obstacle.
        Set(marker.gameObject.AddComponent<Spin>(), "_speed", 45f);
        Transform map = marker.transform.parent;
        Host.Frame(0.1f);

        // The marker component is expected to be destroyed, which Unity objects report through ==
        // null.
        Assert.True(marker == null);
        GameObject obstacle = map.GetChild(0).gameObject;
        Assert.Equal("Marker", obstacle.name);
        Assert.Equal("Obstacle", obstacle.tag);
        AssertNear(MarkerPosition, obstacle.transform.position);
        Assert.NotNull(obstacle.GetComponent<ObstacleBehaviour>());
        Assert.Equal(45f, obstacle.GetComponent<Spin>().Speed);
        Transform strip = obstacle.transform.GetChild(0);
        Assert.Equal(angle, strip.localEulerAngles.z, 3);
        AssertNear(new Vector3(x, y, 0), strip.localPosition);
        SpriteRenderer[] tiles = strip.GetComponentsInChildren<SpriteRenderer>();
        Assert.Equal(3, tiles.Length);
        Assert.All(tiles, t => Assert.Equal((Order, Tint), (t.sortingOrder, t.color)));
        AssertBox(obstacle, width, height, offsetX, offsetY);
    }

    [Theory]
    [InlineData(Direction.Up, 1, 0)]
    [InlineData(Direction.Left, 0, -1)]
    public void GearMarkerLaysOutALineOfSpinningGears(Direction direction, float stepX, float stepY)
    {
        GameObject obstacle = Spawn(ObstacleType.Gear, direction, 3);
        SpriteRenderer[] gears = obstacle.transform.GetChild(0).GetComponentsInChildren<SpriteRenderer>();
        // The angles are read before time runs, and only the first one serves as the base.
        float[] angles = gears.Select(g => g.transform.localEulerAngles.z).ToArray();
        Host.Run(0.5f);

        Assert.Equal(3, gears.Length);
        // Gear i sits at (0.5 + i * stepX, -0.5 + i * stepY), so Up lays the gears to the right
        // and Left lays them downward. Each starts 30 degrees past the previous one, and all turn
        // 45 degrees in the 0.5 s run.
        for (int i = 0; i < 3; i++)
        {
            AssertNear(new Vector3(0.5f + i * stepX, -0.5f + i * stepY, 0), gears[i].transform.localPosition);
            Assert.Equal((2 + Order, Tint), (gears[i].sortingOrder, gears[i].color));
            Assert.Equal(Mathf.Repeat(angles[0] + 30 * i + 45, 360), gears[i].transform.localEulerAngles.z, 2);
        }
        // Up gives a 3 by 1 box centred at (1.5, -0.5), and Left gives 1 by 3 centred at (0.5,
        // -1.5).
        AssertBox(obstacle, 1 + 2 * stepX, 1 - 2 * stepY, 0.5f + stepX, -0.5f + stepY);
    }

    [Fact]
    public void BladeMarkersPlaceOneBladeOrACheckerboardOfSpins()
    {
        // Length 1 is a single blade, expected on the layer that ignores items and bullets, while
        // the 2 by 2 grid stays on layer 0.
        GameObject single = Spawn(ObstacleType.Blade, Direction.Up, 1);
        GameObject grid = Spawn(ObstacleType.Blade, Direction.Up, 2, 2);

        Assert.Equal(LayerMasks.LayerIgnoreItemAndBullet, single.layer);
        Spin one = single.GetComponentInChildren<Spin>();
        AssertNear(new Vector3(0.5f, -0.5f, 0), one.transform.parent.localPosition);
        SpriteRenderer saw = one.GetComponent<SpriteRenderer>();
        Assert.Equal((180f, Vector3.one, Order, Tint), (one.Speed, one.transform.localScale, saw.sortingOrder, saw.color));
        AssertBox(single, 1, 1, 0.5f, -0.5f);

        Assert.Equal(0, grid.layer);
        Spin[] spins = grid.GetComponentsInChildren<Spin>();
        // Neighbouring blades spin opposite ways and are mirrored through a negative x scale, in a
        // checkerboard: 180, -180, -180, 180.
        Assert.Equal(new[] { 180f, -180f, -180f, 180f }, spins.Select(s => s.Speed));
        Assert.Equal(new[] { 0.8f, -0.8f, -0.8f, 0.8f }, spins.Select(s => s.transform.localScale.x));
        // The last blade sits in the cell centred at (1.5, -1.5).
        AssertNear(new Vector3(1.5f, -1.5f, 0), spins[3].transform.parent.localPosition);
        AssertBox(grid, 2, 2, 1, -1);
    }

    [Theory]
    [InlineData(Direction.Up, LaserState.On, true)]
    [InlineData(Direction.Left, LaserState.Blink, false)]
    public void LaserMarkerStretchesItsBeamOverABand(Direction direction, LaserState state, bool firingAfterASecond)
    {
        // Collidable is false here, yet the laser is still expected to get the trigger box that
        // AssertBox below requires.
        GameObject obstacle = Spawn(ObstacleType.Laser, direction, 3, 1, false, state);
        SpriteRenderer beam = obstacle.GetComponentInChildren<SpriteRenderer>();
        bool vertical = direction == Direction.Up;

        Assert.Equal(LayerMasks.LayerIgnoreItemAndBullet, obstacle.layer);
        Assert.Equal((6f, Order), (beam.transform.localScale.x, beam.sortingOrder));
        AssertNear(vertical ? new Vector3(1.5f, -0.5f, 0) : new Vector3(0.5f, -1.5f, 0), beam.transform.localPosition);
        Assert.Equal(vertical ? 0 : 90, beam.transform.localEulerAngles.z, 3);
        // Up gives a 3 by 0.5 band centred at (1.5, -0.5), and Left gives 0.5 by 3 at (0.5, -1.5),
        // with the beam turned 90 degrees.
        AssertBox(obstacle, vertical ? 3 : 0.5f, vertical ? 0.5f : 3, vertical ? 1.5f : 0.5f, vertical ? -0.5f : -1.5f);
        // At 1.2 s a Blink laser is off, beam and collider together, while an On laser stays
        // firing; a second later Blink is on again.
        Host.Run(1.2f);
        Assert.Equal((firingAfterASecond, firingAfterASecond), (beam.enabled, obstacle.GetComponent<Collider2D>().enabled));
        Host.Run(1f);
        Assert.True(beam.enabled);
    }

    [Fact]
    public void MarkerThatIsNotCollidableLeavesOnlyAPicture()
    {
        GameObject obstacle = Spawn(ObstacleType.Spike, Direction.Up, 2, 1, false);

        Assert.Null(obstacle.GetComponent<BoxCollider2D>());
        Assert.Null(obstacle.GetComponent<ObstacleBehaviour>());
        Assert.Equal("Untagged", obstacle.tag);
        Assert.Equal(new Vector3(2, 2, 1), obstacle.transform.localScale);
    }

    [Theory]
    [InlineData(ObstacleType.Spike, Direction.Up, 3, 1)]
    [InlineData(ObstacleType.Spike, Direction.Down, 3, 1)]
    [InlineData(ObstacleType.Spike, Direction.Left, 3, 1)]
    [InlineData(ObstacleType.Spike, Direction.Right, 3, 1)]
    [InlineData(ObstacleType.Gear, Direction.Up, 3, 1)]
    [InlineData(ObstacleType.Gear, Direction.Right, 3, 1)]
    [InlineData(ObstacleType.Water, Direction.Up, 4, 3)]
    [InlineData(ObstacleType.Blade, Direction.Up, 2, 3)]
    [InlineData(ObstacleType.Laser, Direction.Down, 3, 1)]
    [InlineData(ObstacleType.Laser, Direction.Right, 3, 1)]
    public void ReportedBoxIsTheBoxStartGives(ObstacleType type, Direction direction, int length, int length2)
    {
        // The marker's own size and offset calculation, queried after the frame, must match the
        // box on the obstacle for each kind and direction.
        ObstacleSpawner marker = Marker(type, direction, length, length2);
        Transform map = marker.transform.parent;
        Host.Frame(0.1f);

        marker.GetColliderSizeAndOffset(out float width, out float height, out float offsetX, out float offsetY);
        AssertBox(map.GetChild(0).gameObject, width, height, offsetX, offsetY);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void WaterFillsItsAreaScrollsAndSplashes(bool tinted)
    {
        Set(Marker(ObstacleType.Water, Direction.Up, 4, 3), "_color", tinted ? Tint : new Color(1, 1, 1, 0.5f));
        Host.Frame(0.1f);
        GameObject obstacle = Named("Marker");
        WaterController water = obstacle.GetComponentInChildren<WaterController>();
        SpriteRenderer body = Get<SpriteRenderer>(water, "_bottom");
        HAnimatedSprite left = Get<HAnimatedSprite>(water, "_left");
        HAnimatedSprite right = Get<HAnimatedSprite>(water, "_right");
        ParticleSystem bubbles = water.GetComponentsInChildren<ParticleSystem>().Single();

        // Water of length 4 and length2 3: the body is scaled to (2, 4, 1), the Right strip holds
        // 4 tiles, and the bubbles sit at (2, -1.5), the middle of a 4 by 3 area below the marker.
        AssertNear(new Vector3(2, 4, 1), body.transform.localScale);
        // Orders are Order plus 1 for the body, 2 for left, 3 for right and 4 for bubbles, so 35
        // to 38.
        Assert.Equal((1 + Order, 2 + Order, 3 + Order), (body.sortingOrder, left.SortingOrder, right.SortingOrder));
        Assert.Equal(4, right.GetComponentsInChildren<SpriteRenderer>().Length);
        Assert.Equal((4 + Order, 2), (bubbles.GetComponent<ParticleSystemRenderer>().sortingOrder, bubbles.main.maxParticles));
        Assert.Equal((1.2f, 4f), (bubbles.emission.rateOverTime.constant, bubbles.shape.scale.x));
        AssertNear(new Vector3(2, -1.5f, 0), bubbles.transform.localPosition);
        // The untinted case uses half-transparent white, which is expected to act as plain white
        // on every color.
        Color tint = tinted ? Tint : Color.white;
        Assert.Equal(tint, left.GetComponentInChildren<SpriteRenderer>().color);
        Assert.Equal(BodyColor * tint, body.color);
        Assert.Equal(BubbleColor * tint, bubbles.main.startColor.color);
        // The box spans y -3 to -0.225, giving height 2.775 and centre -1.6125, with the same
        // 0.225 gap at the top as the spikes.
        AssertBox(obstacle, 4, 2.775f, 2, -1.6125f);

        float leftOffset = left.Offset;
        float rightOffset = right.Offset;
        // In 0.25 s Left scrolls back and Right scrolls forward by 0.25, one unit a second.
        // Right's first tile wraps its x within the strip length 4; for example, offset 3.75 puts
        // it at 0.25.
        Host.Run(0.25f);
        Assert.Equal(leftOffset - 0.25f, left.Offset, 4);
        Assert.Equal(rightOffset + 0.25f, right.Offset, 4);
        Assert.Equal(Mathf.Repeat(0.5f + right.Offset, 4), right.GetComponentInChildren<SpriteRenderer>().transform.localPosition.x, 4);

        // The sound resource is placed only now, just before the ball arrives, and it must be the
        // one clip played.
        AudioClip clip = Host.CreateAsset<AudioClip>("splash");
        Host.PlaceResource("Sounds/WaterSplash", clip);
        GameObject ball = new GameObject("Ball", typeof(BoxCollider2D));
        ball.transform.position = new Vector3(4, 4, 0);
        Host.Frame(0.1f);

        Assert.Equal(new[] { clip }, Object.FindObjectsOfType<AudioSource>().Single().PlayLog);
        // The splash is expected 0.3 above the ball, with both particle systems in SplashColor
        // untinted, even when the water is tinted.
        GameObject splash = Named("Splash(Clone)");
        AssertNear(new Vector3(4, 4.3f, 0), splash.transform.position);
        Assert.Equal(new[] { SplashColor, SplashColor }, splash.GetComponentsInChildren<ParticleSystem>().Select(ps => ps.main.startColor.color));
    }

    /// <summary>
    /// Single fails the test when the name is missing or repeated.
    /// </summary>
    private static GameObject Named(string name)
    {
        return Object.FindObjectsOfType<Transform>().Single(t => t.name == name).gameObject;
    }
}
