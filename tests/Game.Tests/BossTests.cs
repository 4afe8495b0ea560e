/*
 * Exercises the boss behaviours: Boss damage rules, BossStone's falling stones, BossSummon's
 * spawning and kill-all, and the Boomerang's out-and-back flight. Helpers build each scene while
 * objects are inactive and activate them last. HitPlayer and HitEnemy record the damage they
 * receive, so asserts can read force, direction and sender. Time advances through Host.Frame and
 * Host.Run, and spawned effects are checked by counting clones by name, such as Signal(Clone).
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests : GameTest
{
    // Records the hits it takes, to see their force and push.
    public class HitPlayer : Player
    {
        /// <summary>
        /// Filled before the base call, so every hit is kept in arrival order even if the base
        /// rejects it.
        /// </summary>
        public readonly List<DamageData3> Hits = new List<DamageData3>();

        public override bool OnDamaged(DamageData3 data)
        {
            Hits.Add(data);
            return base.OnDamaged(data);
        }
    }

    public class HitEnemy : Enemy
    {
        /// <summary>
        /// Overwritten by every hit, so after a kill it holds the killer.
        /// </summary>
        public Entity LastSender;

        public override bool OnDamaged(DamageData3 data)
        {
            LastSender = data.Sender;
            return base.OnDamaged(data);
        }
    }

    private static GameObject Body(string name, string tag, Vector3 position, params System.Type[] components)
    {
        GameObject go = new GameObject(name, components.Prepend(typeof(BoxCollider2D)).ToArray());
        go.tag = tag;
        go.transform.position = position;
        return go;
    }

    /// <summary>
    /// Health is written while the object is inactive, and activation comes last, so the HitPlayer
    /// starts with the given health.
    /// </summary>
    private static HitPlayer MakePlayer(Vector3 position, int health)
    {
        GameObject go = Inactive("Player", typeof(BoxCollider2D));
        go.tag = "Player";
        go.transform.position = position;
        HitPlayer player = go.AddComponent<HitPlayer>();
        Set(player, "_health", health);
        go.SetActive(true);
        return player;
    }

    private static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name == name);

    [Fact]
    public void BossRegistersAndTakesLessFromThePlayersGunOnly()
    {
        GameObject go = Inactive("Boss", typeof(BoxCollider2D));
        Boss boss = go.AddComponent<Boss>();
        Set(boss, "_health", 100);
        go.SetActive(true);
        Host.Frame(0.1f);
        Player player = MakePlayer(Vector3.zero, 1);

        Assert.Same(boss, MainGame.Boss);
        // A 15-point hit from the player with the last argument true costs only 8 (100 to 92). The
        // next two hits, one with the flag false and one sent by the boss itself, each cost the
        // full 15: 92 to 77 to 62.
        Assert.True(boss.OnDamaged(new DamageData3(player, 15, 0, HDirection.Left, true)));
        Assert.Equal(92, boss.Health);
        boss.OnDamaged(new DamageData3(player, 15, 0, HDirection.Left, false));
        boss.OnDamaged(new DamageData3(boss, 15, 0, HDirection.Left, true));
        Assert.Equal(62, boss.Health);
        Assert.False(boss.CanBeDamagedByObstacle(null));
        Assert.True(boss.IsBoss);
    }

    /// <summary>
    /// Two stones share one FallBulletConfig with damage 3, force 4, a Signal effect offset 1 up, a
    /// Hit effect and the StoneHit sound. Stone 0 rests at local (3, 5) with a 0.1 s delay, and
    /// stone 1 at (6, 5) with 0.3 s.
    /// </summary>
    private static BossStone Stones(out EnemyFallBullet[] stones)
    {
        FallBulletConfig config = ScriptableObject.CreateInstance<FallBulletConfig>();
        Set(config, "_sprites", new[] { Host.CreateSprite("Stone", 50, 50) });
        GameObject signal = Host.CreatePrefab("Signal");
        signal.transform.position = new Vector3(0f, 1f, 0f);
        Set(config, "_fallSignalEffect", signal);
        Set(config, "_hitEffect", Host.CreatePrefab("Hit"));
        Set(config, "_damage", 3);
        Set(config, "_force", 4);
        Host.PlaceResource("Sounds/StoneHit", Host.CreateAsset<AudioClip>("StoneHit"));

        GameObject group = Inactive("BossStone");
        stones = new EnemyFallBullet[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject stone = Child(group, "Stone", typeof(BoxCollider2D));
            stone.GetComponent<BoxCollider2D>().isTrigger = true;
            stone.transform.localPosition = new Vector3(3f * (i + 1), 5f, 0f);
            Child(stone, "Sprite", typeof(SpriteRenderer));
            stones[i] = stone.AddComponent<EnemyFallBullet>();
            Set(stones[i], "_config", config);
            Set(stones[i], "_delay", 0.1f + 0.2f * i);
        }
        BossStone rain = group.AddComponent<BossStone>();
        group.SetActive(true);
        return rain;
    }

    private static List<AudioClip> Played() => Object.FindObjectsOfType<AudioSource>().SelectMany(s => s.PlayLog).ToList();

    [Fact]
    public void StonesWaitSignalFallFasterAndEndOnPlatformOrPlayer()
    {
        BossStone rain = Stones(out EnemyFallBullet[] stones);
        Assert.All(stones, s => Assert.False(s.gameObject.activeSelf));
        HitPlayer player = MakePlayer(new Vector3(-2.8f, 0f, 0f), 10);
        Body("Platform", "Platform", new Vector3(-6f, 0f, 0f));

        // Passing true is expected to mirror the stones, so stone 0 at local x 3 is placed at x
        // -3.
        rain.MakeItRain(true);
        Assert.Equal(-3f, stones[0].transform.position.x, 4);
        // At 0.05 s, before stone 0's 0.1 s delay, the stone still hangs at y 5 and no signal
        // shows; by 0.11 s the first Signal clone has appeared.
        Host.Run(0.05f);
        Assert.Equal(5f, stones[0].transform.position.y, 4);
        Assert.Equal(0, Count("Signal(Clone)"));
        Host.Run(0.06f);
        Assert.Equal(1, Count("Signal(Clone)"));
        // Records four 0.02 s drops of stone 0, and each must exceed the one before; for example,
        // 0.01, 0.02, 0.03, 0.04 passes, so the fall speeds up.
        var falls = new List<float>();
        for (int i = 0; i < 4; i++)
        {
            float y = stones[0].transform.position.y;
            Host.Frame(0.02f);
            falls.Add(y - stones[0].transform.position.y);
        }
        Assert.True(falls[0] > 0 && falls.Zip(falls.Skip(1), (a, b) => b > a).All(x => x));

        // By then both stones have signalled and ended. Stone 0 at x -3 hits the player at -2.8
        // for 3 damage (10 to 7) with force 4, pushing Right, and stone 1 at x -6 meets the
        // Platform placed there.
        Host.Run(1.5f);
        Assert.Equal(2, Count("Signal(Clone)"));
        Assert.Equal(7, player.Health);
        DamageData3 hit = Assert.Single(player.Hits);
        Assert.Equal(4, hit.Force);
        Assert.Equal(HDirection.Right, hit.Direction);
        Assert.All(stones, s => Assert.False(s.gameObject.activeSelf));
        Assert.All(stones, s => Assert.Equal(5f, s.transform.localPosition.y, 4));
        Assert.Equal(2, Count("Hit(Clone)"));
        Assert.Equal(new[] { "StoneHit", "StoneHit" }, Played().Select(c => c.name));
    }

    [Fact]
    public void ClearStoneEndsEveryStoneAndTheNextRainStartsFromTheTop()
    {
        BossStone rain = Stones(out EnemyFallBullet[] stones);
        rain.MakeItRain();
        Host.Run(0.5f);
        rain.ClearStone();

        Assert.All(stones, s => Assert.False(s.gameObject.activeSelf));
        Assert.Equal(2, Count("Hit(Clone)"));
        // Called without the flag, the stones keep their unmirrored x of 3 and 6 and restart from
        // y 5.
        rain.MakeItRain();
        Assert.All(stones, s => Assert.True(s.gameObject.activeSelf));
        Assert.Equal(new[] { 3f, 6f }, stones.Select(s => s.transform.position.x));
        Assert.All(stones, s => Assert.Equal(5f, s.transform.position.y, 4));
        // The player at x 5.8 lies left of stone 1 at x 6, and its single hit pushes Left, just as
        // stone 0, left of the player above, pushed Right.
        HitPlayer player = MakePlayer(new Vector3(5.8f, 0f, 0f), 10);
        Host.Run(1.5f);
        Assert.Equal(HDirection.Left, Assert.Single(player.Hits).Direction);
    }

    private static GameObject EnemyPrefab(string name)
    {
        GameObject prefab = Host.CreatePrefab(name);
        prefab.AddComponent<HitEnemy>();
        return prefab;
    }

    /// <summary>
    /// Three spawn points at x 0, 1 and 2 are typed None, None and Wolf, and the factory's enemy
    /// list holds null, Soldier and Wolf. MaxSummon is 2, and each entry's second argument shows up
    /// as the spawned Level: 2 and 3.
    /// </summary>
    private static BossSummon Summoner()
    {
        PrefabFactory factory = ScriptableObject.CreateInstance<PrefabFactory>();
        Set(factory, "_enemies", new[] { null, EnemyPrefab("Soldier"), EnemyPrefab("Wolf") });
        Host.PlaceResource("PrefabFactory", factory);
        GameObject go = Inactive("Boss");
        EnemyType[] types = { EnemyType.None, EnemyType.None, EnemyType.Wolf };
        for (int i = 0; i < types.Length; i++)
        {
            GameObject point = Child(go, "Point", typeof(EnemySpawner));
            point.transform.position = new Vector3(i, 0f, 0f);
            point.GetComponent<EnemySpawner>().EnemyType = types[i];
        }
        BossSummon summon = go.AddComponent<BossSummon>();
        summon.MaxSummon = 2;
        summon.enemySummon = new[] { new BossSummon.EnemySummon(EnemyType.Soldier, 2, 1), new BossSummon.EnemySummon(EnemyType.Wolf, 3, 1) };
        go.SetActive(true);
        return summon;
    }

    private static HitEnemy[] Enemies(string name) => Object.FindObjectsOfType<HitEnemy>().Where(e => e.name == name + "(Clone)").ToArray();

    [Fact]
    public void SummonFillsUpToMaxAtMatchingPointsAndRefillsAfterDeaths()
    {
        BossSummon summon = Summoner();
        summon.Summon();

        // One of each kind is spawned, and the soldier avoids x 2, the only point typed Wolf.
        HitEnemy soldier = Assert.Single(Enemies("Soldier"));
        HitEnemy wolf = Assert.Single(Enemies("Wolf"));
        Assert.NotEqual(2f, soldier.transform.position.x);
        Assert.Equal(new[] { 2, 3 }, new[] { soldier.Level, wolf.Level });
        // With two already out, MaxSummon 2 keeps a second call from adding any.
        summon.Summon();
        Assert.Equal(2, Object.FindObjectsOfType<HitEnemy>().Length);

        // The 1-point hit is expected to end the wolf. The next call then adds one enemy, giving 3
        // found, which counts the dead wolf too, and a further call stays at 3.
        wolf.OnDamaged(null, 1, 0, HDirection.Left);
        summon.Summon();
        Assert.Equal(3, Object.FindObjectsOfType<HitEnemy>().Length);
        summon.Summon();
        Assert.Equal(3, Object.FindObjectsOfType<HitEnemy>().Length);
    }

    [Fact]
    public void SummonAtAPlaceThenKillAllStopsAndKillsAsTheMainPlayer()
    {
        BossSummon summon = Summoner();
        Player player = MakePlayer(new Vector3(0f, 10f, 0f), 1);
        // A level 7 Wolf is placed at (5, 5) on Hard. The plain Summon after it adds only one
        // more, so the placed wolf counts toward MaxSummon 2.
        summon.Summon(new Vector3(5f, 5f, 0f), EnemyType.Wolf, 7, DifficultType.Hard);
        summon.Summon();

        HitEnemy placed = Enemies("Wolf").Single(e => e.Level == 7);
        Assert.Equal(new Vector3(5f, 5f, 0f), placed.transform.position);
        Assert.Equal(2, Object.FindObjectsOfType<HitEnemy>().Length);
        summon.KillAll();
        Assert.All(Object.FindObjectsOfType<HitEnemy>(), e => Assert.True(e.Died && e.LastSender == player));
        summon.Summon();
        Assert.Equal(2, Object.FindObjectsOfType<HitEnemy>().Length);
    }

    [Fact]
    public void SummonAtAPositionPutsEveryEnemyThere()
    {
        // This overload puts both enemies the limit allows at the given point, not at the spawn
        // points.
        Summoner().Summon(new Vector3(5f, 5f, 0f), false);

        HitEnemy[] enemies = Object.FindObjectsOfType<HitEnemy>();
        Assert.Equal(2, enemies.Length);
        Assert.All(enemies, e => Assert.Equal(new Vector3(5f, 5f, 0f), e.transform.position));
    }

    [Fact]
    public void BoomerangFliesOutAndBackHittingThePlayerOncePerLeg()
    {
        GorillaConfig config = ScriptableObject.CreateInstance<GorillaConfig>();
        GameObject go = Body("Boomerang", "Untagged", Vector3.zero, typeof(SpriteRenderer), typeof(GhostingEffect));
        go.GetComponent<BoxCollider2D>().isTrigger = true;
        Boomerang boomerang = go.AddComponent<Boomerang>();
        Enemy gorilla = Inactive("Gorilla").AddComponent<Enemy>();
        boomerang.Init(config, gorilla, go.GetComponent<GhostingEffect>());
        Assert.False(go.activeSelf);
        // The player at x 3 sits between the throw point 0 and the far point 6, so the boomerang
        // crosses it once going out and once coming back.
        HitPlayer player = MakePlayer(new Vector3(3f, 0f, 0f), 10);

        boomerang.Throw(new Vector3(0f, 0f, 0f), HDirection.Right);
        // At 0.4 s the boomerang shows and has left 2 to 10 Ghost objects, yet OverallProgress is
        // still 0.
        Host.Run(0.4f);
        Assert.True(go.activeSelf);
        Assert.InRange(Count("Ghost"), 2, 10);
        Assert.Equal(0f, boomerang.OverallProgress);
        // By 0.8 s it reaches x 6, by 1.2 s progress is about half, and by 1.65 s it is back at x
        // 0 and hidden.
        Host.Run(0.4f);
        Assert.Equal(6f, go.transform.position.x, 3);
        Host.Run(0.4f);
        Assert.InRange(boomerang.OverallProgress, 0.45f, 0.55f);
        Host.Run(0.45f);
        Assert.False(go.activeSelf);
        Assert.Equal(0f, go.transform.position.x, 3);
        // One hit per leg, Right going out and Left coming back, each from the gorilla with force
        // 1 and costing 1 health (10 to 8).
        Assert.Equal(new[] { HDirection.Right, HDirection.Left }, player.Hits.Select(h => h.Direction));
        Assert.All(player.Hits, h => Assert.True(h.Sender == gorilla && h.Force == 1));
        Assert.Equal(8, player.Health);
        Host.Run(0.5f);
        Assert.Equal(0, Count("Ghost"));

        boomerang.Throw(new Vector3(0f, 0f, 0f), HDirection.Left);
        Host.Run(0.1f);
        // Disappear hides it at once, 0.1 s into a Left throw, and its ghosts are gone within 0.5
        // s.
        boomerang.Disappear();
        Assert.False(go.activeSelf);
        Host.Run(0.5f);
        Assert.Equal(0, Count("Ghost"));

        // Thrown again soon after, nothing of the ended flight moves or hides it.
        boomerang.Throw(new Vector3(0f, 0f, 0f), HDirection.Right);
        Host.Run(0.8f);
        Assert.Equal(6f, go.transform.position.x, 3);
        // The second throw started 0.6 s before this one, and a full flight is over by 1.65 s, so
        // any leftover of it would have acted by 1.05 s into this flight; being active at 1.2 s
        // rules that out.
        Host.Run(0.4f);
        Assert.True(go.activeSelf);
    }
}
