/*
 * Tests for platform behaviours. They cover the timed hide cycle and its animator triggers, the
 * hide object chosen by type, the alpha-fading blink loop and its appear effects, the break
 * platform that only the Player tag can break, the tiled layout of a block platform, and map items
 * that show their sprite. Each builder makes its object inactive, sets private fields through Set
 * and then activates it, so the components start with the test's values; timing is driven through
 * Host.Run and Host.Frame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlatformTests : GameTest
{
    private static PlatformBaseScript TimedPlatform(HideType type, out BoxCollider2D collider, out Animator animator)
    {
        // Built inactive so _type is set before the script's startup code picks its hide
        // behaviour.
        GameObject go = Inactive("Platform", typeof(BoxCollider2D), typeof(Animator));
        PlatformBaseScript script = go.AddComponent<PlatformBaseScript>();
        Set(script, "_type", type);
        collider = go.GetComponent<BoxCollider2D>();
        animator = go.GetComponent<Animator>();
        go.SetActive(true);
        return script;
    }

    [Fact]
    public void TimedPlatformShowsBlinksHidesAndShowsAgain()
    {
        TimedPlatform(HideType.TimeHide, out BoxCollider2D collider, out Animator animator);
        bool[] enabled = new bool[4];
        // Samples the collider in the middle of each second, with 0.1 s frames, over four seconds.
        for (int second = 0; second < 4; second++)
        {
            Host.Run(0.5f, 0.1f);
            enabled[second] = collider.enabled;
            Host.Run(0.5f, 0.1f);
        }

        // The expected cycle is shown, shown while blinking, hidden, then shown again, with one
        // animator trigger per phase.
        Assert.Equal(new[] { true, true, false, true }, enabled);
        Assert.Equal(new[] { TriggerHelper.Appear, TriggerHelper.Blink, TriggerHelper.Disappear, TriggerHelper.Appear }, animator.TriggerLog);
    }

    [Fact]
    public void CollisionHidePlatformStartsAndRuns()
    {
        PlatformBaseScript script = TimedPlatform(HideType.CollisionHide, out _, out _);
        Host.Run(1f);

        Assert.IsType<PlatformCollisionHide>(Get<PlatformBase>(script, "_hide"));
    }

    [Fact]
    public void JumpPlatformUpdatesItsAnimationEachFrame()
    {
        PlatformBaseScript script = TimedPlatform(HideType.Jump, out _, out Animator animator);
        Host.Frame(0.1f);
        // An AnimationTrigger set on the hide object is expected to reach the animator exactly
        // once, on the next frame.
        Get<PlatformBase>(script, "_hide").AnimationTrigger = TriggerHelper.Blink;
        Host.Frame(0.1f);

        Assert.Equal(new[] { TriggerHelper.Blink }, animator.TriggerLog);
    }

    private static GameObject BlinkingPlatform(float delay, out SpriteRenderer sprite)
    {
        // The appear effect carries a ParticleSystem, so each show can be counted by the particle
        // systems in the scene.
        EffectFactory effects = ScriptableObject.CreateInstance<EffectFactory>();
        GameObject appear = Host.CreatePrefab("Appear");
        appear.AddComponent<ParticleSystem>();
        Set(effects, "_platformAppear", appear);
        Host.PlaceResource("EffectFactory", effects);

        GameObject go = Inactive("Blink", typeof(Platform));
        sprite = Child(go, "Sprite", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        Set(go.AddComponent<BlinkScript>(), "_delayTime", delay);
        go.SetActive(true);
        return go;
    }

    [Fact]
    public void BlinkingPlatformLoopsDelayShowBlinkHide()
    {
        // Timeline with a 1 s delay: hidden to 0.9 s; shown and fading in at 1.15 s with one
        // effect; fully opaque at 1.4 s; blinking between about 0.62 and 1 alpha over 2.1–2.6 s;
        // hidden at 3.1 s; shown again with a second effect at 4.1 s.
        GameObject go = BlinkingPlatform(1f, out SpriteRenderer sprite);
        Collider2D collider = go.GetComponent<Collider2D>();
        Host.Run(0.9f);
        Assert.Equal(0f, sprite.color.a);
        Assert.False(collider.enabled);
        Assert.Empty(Object.FindObjectsOfType<ParticleSystem>());

        Host.Run(0.25f);
        Assert.True(collider.enabled);
        Assert.Single(Object.FindObjectsOfType<ParticleSystem>());
        Assert.InRange(sprite.color.a, 0.1f, 0.9f);
        Host.Run(0.25f);
        Assert.Equal(1f, sprite.color.a);

        List<float> blink = new List<float>();
        Host.Run(0.7f);
        for (int i = 0; i < 30; i++)
        {
            Host.Frame(1f / 60f);
            blink.Add(sprite.color.a);
        }
        Assert.True(collider.enabled);
        Assert.InRange(blink.Min(), 0.616f, 0.7f);
        Assert.InRange(blink.Max(), 0.95f, 1f);

        Host.Run(0.5f);
        Assert.Equal(0f, sprite.color.a);
        Assert.False(collider.enabled);

        Host.Run(1f);
        Assert.True(collider.enabled);
        Assert.Equal(2, Object.FindObjectsOfType<ParticleSystem>().Length);
    }

    [Fact]
    public void BlinkingPlatformWithoutDelayStartsInShow()
    {
        // With no delay, the loop starts straight in the show phase, fading in with the collider
        // on.
        GameObject go = BlinkingPlatform(0f, out SpriteRenderer sprite);
        Host.Run(0.1f);

        Assert.True(go.GetComponent<Collider2D>().enabled);
        Assert.InRange(sprite.color.a, 0.1f, 0.9f);
    }

    /// <summary>
    /// A break platform two columns wide on layer 1, with a trigger collider and a 130 × 40 sprite.
    /// </summary>
    private static BreakPlatform Breaking(out SpriteRenderer sprite)
    {
        GameObject go = Inactive("Break", typeof(BoxCollider2D));
        go.GetComponent<BoxCollider2D>().isTrigger = true;
        sprite = Child(go, "Sprite", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        sprite.sprite = Host.CreateSprite("Break", 130, 40);
        BreakPlatform platform = go.AddComponent<BreakPlatform>();
        Set(platform, "_column", 2);
        Set(platform, "_layer", 1);
        go.SetActive(true);
        return platform;
    }

    /// <summary>
    /// Placed at (10, 10), away from the platform, so that a touch happens only when a test moves
    /// it in.
    /// </summary>
    private static GameObject Toucher(string tag)
    {
        GameObject go = new GameObject(tag, typeof(BoxCollider2D));
        go.tag = tag;
        go.transform.position = new Vector3(10, 10, 0);
        return go;
    }

    [Fact]
    public void BreakingPlatformShakesOnceThenBreaks()
    {
        BreakPlatform platform = Breaking(out SpriteRenderer sprite);
        Collider2D collider = platform.GetComponent<Collider2D>();
        GameObject player = Toucher("Player");
        Host.Frame(0.1f);
        // The sprite is expected to be scaled across by the column count, 2, and sorted one layer
        // step up for layer 1.
        Assert.Equal(2f, sprite.transform.localScale.x, 4);
        Assert.Equal(SortingOrder.PlatformLayerStep, sprite.sortingOrder);

        // A one-frame touch followed by leaving does not break the platform within the next half
        // second; after touching again it is still there 0.35 s later and gone, collider off, by
        // 0.55 s.
        player.transform.position = new Vector3(1, 0, 0);
        Host.Frame(0.1f);
        player.transform.position = new Vector3(10, 10, 0);
        Host.Run(0.5f, 0.1f);
        player.transform.position = new Vector3(1, 0, 0);
        Host.Run(0.35f, 0.05f);
        Assert.True(platform != null);
        Assert.True(collider.enabled);

        Host.Run(0.2f, 0.05f);
        Assert.False(collider.enabled);
        Assert.True(platform == null);
    }

    [Fact]
    public void BreakingPlatformIgnoresOthers()
    {
        BreakPlatform platform = Breaking(out _);
        // An untagged object resting on the platform for 2 s must not break it.
        GameObject other = Toucher("Untagged");
        Host.Frame(0.1f);
        other.transform.position = new Vector3(1, 0, 0);
        Host.Run(2f, 0.1f);

        Assert.True(platform != null);
    }

    private static List<SpriteRenderer> Tiles(Component tiled)
    {
        return tiled.GetComponentsInChildren<SpriteRenderer>().ToList();
    }

    [Theory]
    [InlineData(false, 3f)]
    [InlineData(true, 0.25f)]
    public void BlockPlatformLaysOutItsParts(bool oneway, float boxRows)
    {
        GameObject go = Inactive("Block");
        Sprite[] quarters = Enumerable.Range(0, 4).Select(i => Host.CreateSprite("Q" + i, 100, 100)).ToArray();
        TiledSprite2 body = Child(go, "Body", typeof(TiledSprite2)).GetComponent<TiledSprite2>();
        Set(body, "_quarters2x", quarters);
        VTiledSegmentSprite left = Child(go, "Left", typeof(VTiledSegmentSprite)).GetComponent<VTiledSegmentSprite>();
        VTiledSegmentSprite right = Child(go, "Right", typeof(VTiledSegmentSprite)).GetComponent<VTiledSegmentSprite>();
        HTiledBorderSprite2 top = Child(go, "Top", typeof(HTiledBorderSprite2)).GetComponent<HTiledBorderSprite2>();
        HTiledBorderSprite2 bottom = Child(go, "Bottom", typeof(HTiledBorderSprite2)).GetComponent<HTiledBorderSprite2>();
        Sprite cap = Host.CreateSprite("Cap", 100, 100);
        Set(bottom, "_left", cap);
        BlockPlatform block = go.AddComponent<BlockPlatform>();
        Set(block, "_body", body);
        Set(block, "_leftBorder", left);
        Set(block, "_rightBorder", right);
        Set(block, "_top", top);
        Set(block, "_bottom", bottom);
        Set(block, "_column", 4);
        Set(block, "_row", 3);
        Set(block, "_layer", 2);
        Set(block, "_is2x", true);
        Set(block, "_isRowOdd", true);
        Set(block, "_hasTop", false);
        Set(block, "_isOneway", oneway);
        go.SetActive(true);

        // Each sorting order is expected to be raised by the layer times the layer step.
        int layer = 2 * SortingOrder.PlatformLayerStep;
        List<SpriteRenderer> bodyTiles = Tiles(body);
        // 4 columns by 3 rows give 12 body tiles; tile 0 is expected to use quarter 2 and tile 5
        // quarter 1.
        Assert.Equal(12, bodyTiles.Count);
        Assert.All(bodyTiles, t => Assert.Equal(SortingOrder.Platform + layer, t.sortingOrder));
        Assert.Same(quarters[2], bodyTiles[0].sprite);
        Assert.Same(quarters[1], bodyTiles[5].sprite);
        Assert.Equal(3, Tiles(left).Count);
        Assert.All(Tiles(right), t => Assert.Equal(SortingOrder.PlatformBorder + layer, t.sortingOrder));
        // The right border sits 4 tile widths across and the bottom border 3 tile heights down;
        // with _hasTop false, the top gets no tiles.
        Assert.Equal(new Vector3(4 * Configs.TileWidth, 0, 0), right.transform.localPosition);
        Assert.Empty(Tiles(top));
        List<SpriteRenderer> bottomTiles = Tiles(bottom);
        Assert.Equal(4, bottomTiles.Count);
        // The bottom row is 4 tiles, and the first uses the left cap sprite set on the bottom
        // border.
        Assert.Same(cap, bottomTiles[0].sprite);
        Assert.Equal(SortingOrder.PlatformBottom + layer, bottomTiles[3].sortingOrder);
        Assert.Equal(new Vector3(0, -3 * Configs.TileHeight, 0), bottom.transform.localPosition);
        Assert.Equal(new Vector2(4 * Configs.TileWidth, boxRows * Configs.TileHeight), go.GetComponent<BoxCollider2D>().size);
    }

    [Fact]
    public void MapItemsShowTheirSprite()
    {
        Sprite sprite = Host.CreateSprite("Bush", 100, 100);
        // MapItem is expected to set its SpriteRenderer's sprite, and TiledMapItem its
        // TiledSprite's Sprite.
        GameObject plain = Inactive("Plain", typeof(MapItem));
        Set(plain.GetComponent<MapItem>(), "_sprite", sprite);
        GameObject tiled = Inactive("Tiled", typeof(TiledMapItem));
        Set(tiled.GetComponent<TiledMapItem>(), "_sprite", sprite);
        plain.SetActive(true);
        tiled.SetActive(true);

        Assert.Same(sprite, plain.GetComponent<SpriteRenderer>().sprite);
        Assert.Same(sprite, tiled.GetComponent<TiledSprite>().Sprite);
    }
}
