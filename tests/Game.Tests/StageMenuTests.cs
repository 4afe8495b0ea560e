/*
 * Checks the stage selection and stage menu flow, plus the effect helpers that fly prefabs under
 * the main canvas. The constructor clears the cached checkpoint and registers sprite, player
 * config and prefab factory resources. Their prefabs are assembled by Build, which walks
 * serialized fields by reflection and gives each one a child object. Tests save a checkpoint
 * through StageDataManager, then open a menu from a stage button or StageMenu.Construct, press
 * buttons, advance time with Host, and check scene names, GamePrefs and private fields.
 * ForgetCheckpoint is also called mid-test to force a fresh read, which shows what was actually
 * saved.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StageMenuTests : GameTest
{
    private readonly Transform _canvas;

    public StageMenuTests()
    {
        // Clearing the static checkpoint first keeps one test's saved run from leaking into the
        // next through the cache.
        ForgetCheckpoint();
        SpriteFactory sprites = ScriptableObject.CreateInstance<SpriteFactory>();
        Set(sprites, "_iconGem", Host.CreateSprite("Gem", 8, 8));
        Set(sprites, "_iconCoinStageMenu", Host.CreateSprite("Coin", 8, 8));
        Host.PlaceResource("SpriteFactory", sprites);
        PlayerConfig player = ScriptableObject.CreateInstance<PlayerConfig>();
        Set(player, "_attackConfig", ScriptableObject.CreateInstance<AttackDataConfig>());
        Host.PlaceResource("PlayerConfig", player);
        PrefabFactory prefabs = ScriptableObject.CreateInstance<PrefabFactory>();
        StageMenu menu = Build<StageMenu>(Host.CreatePrefab("StageMenu"));
        // The ammo root gets an extra Text child, which the checkpoint test reads as "x7".
        Child(Get<GameObject>(menu, "_ammoRoot"), "Count", typeof(Text));
        Set(prefabs, "_stageMenu", menu.gameObject);
        Set(prefabs, "_boosterButton", Build<BoosterButton>(Host.CreatePrefab("Booster")).gameObject);
        Set(prefabs, "_stageInfoItem", Build<StageInfoItem>(Host.CreatePrefab("Info")).gameObject);
        Set(prefabs, "_confirmPopup", Build<MessagePopup>(Host.CreatePrefab("Confirm")).gameObject);
        Set(prefabs, "_buyCoinPopup", Host.CreatePrefab("BuyCoin").AddComponent<PopupBehaviour>().gameObject);
        // Only the first preview slot has a prefab; the other two are null.
        Set(prefabs, "_previewCharacters", new[] { Host.CreatePrefab("Alex"), null, null });
        Host.PlaceResource("PrefabFactory", prefabs);
        // Constructed menus and effect flights are parented under this canvas, and the effects
        // test counts its children.
        _canvas = MainCanvas().transform;
    }

    // A new session: the saved checkpoint is read again from GamePrefs.
    private static void ForgetCheckpoint()
    {
        // Sets the private static _checkpoint of StageDataManager to null through reflection.
        typeof(StageDataManager).GetField("_checkpoint", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
    }

    // Adds T to go and gives each of its serialized parts a child of its own (three for an array),
    // as a prefab holds them; the game's own parts are built the same way.
    private static T Build<T>(GameObject go) where T : Component
    {
        return (T)Wire(go.AddComponent(typeof(T)));
    }

    private static Component Wire(Component c)
    {
        // The walk covers every class from the concrete type up to, but not including,
        // MonoBehaviour, reading only fields declared at each level. c must derive from
        // MonoBehaviour; for any other type the walk passes object, reaches a null type and
        // throws.
        for (System.Type type = c.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
        {
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                System.Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                // Only [SerializeField] fields whose type, or array element type, is GameObject or
                // a Component are filled; all others are left unset.
                if (!f.IsDefined(typeof(SerializeField)) || (t != typeof(GameObject) && !t.IsSubclassOf(typeof(Component))))
                {
                    continue;
                }
                // Array fields get three parts, which is why _stars and _boosterButtons each hold
                // three entries.
                System.Array parts = System.Array.CreateInstance(t, f.FieldType.IsArray ? 3 : 1);
                for (int i = 0; i < parts.Length; i++)
                {
                    GameObject go = new GameObject(f.Name);
                    go.transform.SetParent(c.transform, false);
                    // A Transform cannot be added as a component, so a Transform field takes the
                    // new child's own transform, and a GameObject field takes the child itself.
                    object part = t == typeof(GameObject) ? go : t == typeof(Transform) ? go.transform : go.AddComponent(t);
                    // Parts that are MonoBehaviours from the game's assembly are wired in turn, so
                    // nested buttons and bars get their own children too.
                    parts.SetValue(part is MonoBehaviour mb && t.Assembly == typeof(StageMenu).Assembly ? Wire(mb) : part, i);
                }
                f.SetValue(c, f.FieldType.IsArray ? parts : parts.GetValue(0));
            }
        }
        return c;
    }

    // The stage selection, its first stage button being stage 1-2's, on a road 1000 wide.
    private static StageSelection Selection()
    {
        StageSelection selection = Build<StageSelection>(Inactive("Selection"));
        // Only the first of the three wired stage buttons is given a stage, 1-2.
        StageButton button = Get<StageButton[]>(selection.ZoneButtons, "_stageButtons")[0];
        Set(button, "_zone", 1);
        Set(button, "_stage", 2);
        Transform road = Get<Transform>(Get<StageSelectionHighway>(selection, "_highway"), "_roadTransform");
        // The road sprite is 1000 wide, which is the period the truck test expects the road's
        // scroll to wrap at.
        road.gameObject.AddComponent<Image>().sprite = Host.CreateSprite("Road", 1000, 100);
        // The selection is activated only after wiring, so its start-up sees the finished stage
        // button and road.
        selection.gameObject.SetActive(true);
        return selection;
    }

    /// <summary>
    /// The caller fills the cached checkpoint, which is then saved, so the tests' field tuples go
    /// through the real save path.
    /// </summary>
    private static void SaveCheckpoint(int zone, int stage, System.Action<CheckpointData> fill)
    {
        CheckpointData checkpoint = StageDataManager.GetCheckpoint();
        checkpoint.Zone = zone;
        checkpoint.Stage = stage;
        fill(checkpoint);
        StageDataManager.SaveCheckpoint();
    }

    private static void Click(Component c)
    {
        c.GetComponent<Button>().onClick.Invoke();
    }

    private static void Press(object o, string button) => Click(Get<Button>(o, button));

    private static bool Shown(object o, string field)
    {
        object part = Get<object>(o, field);
        // A field may hold either a GameObject or a Component; either way this reports its
        // GameObject's activeSelf.
        return (part as GameObject ?? ((Component)part).gameObject).activeSelf;
    }

    private static float Fill(StageMenu menu, string bar) => Get<Image>(Get<PlayerProgressBar>(menu, bar), "_fill").fillAmount;

    /// <summary>
    /// Single throws unless exactly one MessagePopup exists, so every use also proves no duplicate
    /// popup was opened.
    /// </summary>
    private static MessagePopup Confirm() => Object.FindObjectsOfType<MessagePopup>().Single();

    [Fact]
    public void StageButtonOpensTheMenuWhoseBoostersToggleAndWhoseContinueAsksOverAnotherCheckpoint()
    {
        // Two saved stars light the first two of the three star objects.
        PlayerPrefs.SetInt("StageStars1-2", 2);
        GamePrefs.MissionIndex = 1;
        GamePrefs.MissionCount = 3;
        StageInfo info = ScriptableObject.CreateInstance<StageInfo>();
        Set(info, "_itemCounts", new[] { 30, 0, 4 });
        Set(info, "_enemyCounts", new[] { 0, 5, 0, 0 });
        Host.PlaceResource("StageInfo/1-2", info);
        // The saved checkpoint is for stage 1-1, a different stage, which is what makes Continue
        // ask for confirmation.
        SaveCheckpoint(1, 1, c => c.DieTime = 1);
        StageSelection selection = Selection();
        StageButton button = Get<StageButton[]>(selection.ZoneButtons, "_stageButtons")[0];
        // With the unlocked stage still at its default, the click opens no menu; it opens only
        // after UnlockedStage is set to 2.
        Click(button);
        Assert.Empty(Object.FindObjectsOfType<StageMenu>());
        GamePrefs.UnlockedStage = 2;
        Click(button);

        StageMenu menu = Object.FindObjectsOfType<StageMenu>().Single();
        Assert.Equal("Stage 1-2", Get<Text>(menu, "_txtStage").text);
        Assert.Equal(new[] { true, true, false }, Get<GameObject[]>(menu, "_stars").Select(s => s.activeSelf));
        StageInfoItem[] items = Get<Transform>(menu, "_stageInfoContainer").GetComponentsInChildren<StageInfoItem>();
        // Zero counts produce no info item, so only the three non-zero counts appear, and the
        // third is coloured red.
        Assert.Equal(new[] { "4", "30", "5" }, items.Select(i => Get<Text>(i, "_text").text));
        Assert.Equal(Color.red, Get<Text>(items[2], "_text").color);
        BoosterButton[] boosters = Get<BoosterButton[]>(menu, "_boosterButtons");
        Assert.Equal(new[] { true, false, true }, boosters.Select(b => b.gameObject.activeSelf));
        // Stage 1-2 has no checkpoint of its own, so both bars start full and the shield bar stays
        // hidden.
        Assert.Equal((1f, 1f), (Fill(menu, "_hpBar"), Fill(menu, "_manaBar")));
        Assert.False(Shown(menu, "_shieldBar"));

        // Clicking the shield booster twice turns it on and then off again, along with its icon
        // and bar.
        Click(boosters[(int)Booster.Shield]);
        Assert.True(GameManager.EnableBoosterShield && GameManager.BoosterEquipped);
        Assert.True(Get<GameObject[]>(menu, "_boosterIcons")[(int)Booster.Shield].activeSelf && Shown(menu, "_shieldBar"));
        Assert.Equal(1f, Fill(menu, "_shieldBar"));
        Click(boosters[(int)Booster.Shield]);
        Assert.False(GameManager.EnableBoosterShield || Shown(menu, "_shieldBar"));

        Press(menu, "_btnContinue");
        Assert.Contains("stage 1-1", Get<Text>(Confirm(), "_txtMessage").text);
        // Answering No loads nothing, so the active scene still has no name.
        Press(Confirm(), "_btnNo");
        Host.Run(0.5f);
        Assert.Null(SceneManager.GetActiveScene().name);
        Press(menu, "_btnContinue");
        // Answering Yes loads Game for 1-2, hides the selection UI and clears the other
        // checkpoint, so its Stage reads -1.
        Press(Confirm(), "_btnOk");
        Host.Run(0.5f);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal((1, 2), (GamePrefs.CurrentZone, GamePrefs.CurrentStage));
        Assert.False(Shown(selection, "_ui"));
        Assert.Equal(-1, StageDataManager.GetCheckpoint().Stage);
    }

    [Theory]
    [InlineData(250, 50)]
    [InlineData(150, 150)]
    public void CheckpointMenuShowsTheSavedRunAndSellsTheContinue(int coins, int coinsLeft)
    {
        GamePrefs.Coin = coins;
        // Two deaths, 2 HP, 1 mana, 7 ammo, 3 shield hits and the damage booster are saved for
        // 1-2.
        SaveCheckpoint(1, 2, c => (c.DieTime, c.HP, c.Mana, c.Ammo, c.ShieldCount, c.BoosterDamage) = (2, 2, 1, 7, 3, true));
        Selection();
        StageMenu menu = StageMenu.Construct(_canvas, 1, 2);

        // The bars show the saved run as fractions of 3: HP 2 gives 2/3 and mana 1 gives 1/3.
        Assert.Equal(2 / 3f, Fill(menu, "_hpBar"), 4);
        Assert.Equal(1 / 3f, Fill(menu, "_manaBar"), 4);
        Assert.Equal(1f, Fill(menu, "_shieldBar"));
        Assert.False(Shown(menu, "_boosterRoot"));
        Assert.Equal("x7", Get<GameObject>(menu, "_ammoRoot").GetComponentInChildren<Text>().text);
        Assert.Equal(new[] { true, false, true }, Get<GameObject[]>(menu, "_boosterIcons").Select(i => i.activeSelf));
        // At two deaths the continue costs 200, and the plain Continue button is hidden.
        Assert.Equal("200", Get<Text>(menu, "_txtContinuePrice").text);
        Assert.False(Shown(menu, "_btnContinue"));

        Press(menu, "_btnContinuePurchase");
        // With 250 coins the purchase pays 200, leaving 50, loads Game and logs it. With 150 coins
        // nothing is paid and the BuyCoin popup opens instead.
        bool paid = coins >= 200;
        Assert.Equal(coinsLeft, GamePrefs.Coin);
        Assert.Equal(paid ? "Game" : null, SceneManager.GetActiveScene().name);
        Assert.Equal(paid, Host.Log.Contains("Analytics: buy_checkpoint coin=200"));
        Assert.Equal(!paid, Object.FindObjectsOfType<PopupBehaviour>().Any(p => p.name.StartsWith("BuyCoin")));
        // Rereading from GamePrefs shows that the Purchased flag was saved only when the continue
        // was paid for.
        ForgetCheckpoint();
        Assert.Equal(paid, StageDataManager.GetCheckpoint().Purchased);
    }

    [Fact]
    public void AdContinuePlaysAndIsSavedSoTheNextPriceIsOneDeathLower()
    {
        SaveCheckpoint(1, 2, c => c.DieTime = 2);
        Selection();
        // The ad continue loads Game at once and logs the purchase at 0 coins.
        Click(Get<Button>(StageMenu.Construct(_canvas, 1, 2), "_btnContinueAds"));
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Contains("Analytics: buy_checkpoint coin=0", Host.Log);

        ForgetCheckpoint();
        SaveCheckpoint(1, 2, c => (c.DieTime, c.Purchased) = (3, false));
        StageMenu menu = StageMenu.Construct(_canvas, 1, 2);
        // After one ad continue, three deaths cost 200, the price seen at two deaths, and the ad
        // button stays hidden.
        Assert.Equal("200", Get<Text>(menu, "_txtContinuePrice").text);
        Assert.False(Shown(menu, "_btnContinueAds"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void RestartAsksAndOnYesDropsTheCheckpointAndRebuildsThePlainMenu(bool yes)
    {
        SaveCheckpoint(1, 2, c => c.DieTime = 1);
        StageButton button = Get<StageButton[]>(Selection().ZoneButtons, "_stageButtons")[0];
        // The stage button shows a checkpoint marker while a checkpoint exists for its stage.
        Assert.True(Shown(button, "_checkpoint"));
        StageMenu menu = StageMenu.Construct(_canvas, 1, 2);

        Press(menu, "_btnRestart");
        Assert.Equal(Configs.TextResetCheckpoint, Get<Text>(Confirm(), "_txtMessage").text);
        Press(Confirm(), yes ? "_btnOk" : "_btnNo");
        Host.Run(0.5f);

        // Yes removes the checkpoint; No keeps it along with the button's marker and the menu's
        // checkpoint section.
        Assert.Equal(yes, StageDataManager.GetCurrentCheckpoint(1, 2) == null);
        Assert.Equal(!yes, Shown(button, "_checkpoint"));
        Assert.Equal(!yes, Shown(menu, "_checkpointRoot") && Shown(menu, "_btnRestart"));
        Assert.Equal(yes, Shown(menu, "_boosterRoot") && Shown(menu, "_btnContinue"));
        // The rebuilt menu still has exactly three booster buttons, so the rebuild does not add
        // them twice.
        Assert.Equal(3, Get<Transform>(menu, "_boosterButtonRoot").childCount);
        Press(menu, "_btnContinue");
        Assert.Equal(yes ? "Game" : null, SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void CloseAndTheBackKeySlideTheBottomBarAwayAndClose(bool backKey)
    {
        StageMenu menu = StageMenu.Construct(_canvas, 1, 2);
        Transform bottom = Get<Transform>(menu, "_rootBottom");
        Host.Run(0.5f);
        // Half a second after opening, the bottom bar has slid fully into place at y 0.
        Assert.Equal(0f, bottom.localPosition.y, 3);

        if (backKey)
        {
            Host.SetKey(KeyCode.Escape, true);
        }
        else
        {
            Press(menu, "_btnClose");
        }
        Host.Run(0.23f);
        // 0.23 s after closing it has moved below -20. Half a second later both the menu and the
        // bar are destroyed, which Unity's == null reports.
        Assert.True(bottom.localPosition.y < -20f);
        Host.Run(0.5f);
        Assert.True(menu == null && bottom == null);
    }

    // Drags the map across most of the screen's width (1080): four fifths of a page.
    private static void Drag(bool left)
    {
        // Press, move and release each get their own frame, so the drag start, the motion and the
        // release are seen separately.
        Host.SetMousePosition(new Vector3(left ? 1000 : 100, 0, 0));
        Host.SetMouseButton(0, true);
        Host.Frame(0.02f);
        Host.SetMousePosition(new Vector3(left ? 100 : 1000, 0, 0));
        Host.Frame(0.02f);
        Host.SetMouseButton(0, false);
        Host.Frame(0.02f);
    }

    [Fact]
    public void TruckDrivesToTheUnlockedZoneThatTheScrollStopsAtAndTheRoadScrollsWrapped()
    {
        GamePrefs.CurrentZone = 2;
        GamePrefs.UnlockedZone = 3;
        StageSelectionHighway highway = Get<StageSelectionHighway>(Selection(), "_highway");
        Transform truck = Get<Transform>(highway, "_truckTransform");
        Transform render = Get<Transform>(highway, "_truckRenderTransform");
        Transform road = Get<Transform>(highway, "_roadTransform");
        Host.Frame(0f);
        // The truck starts at 960 and drives to 1920 within a second.
        Assert.Equal(960f, truck.localPosition.x, 1);
        Assert.Equal(1080 / 1920f / 1.7777778f, render.localScale.y, 4);
        Host.Run(1f);
        Assert.Equal(1920f, truck.localPosition.x, 1);

        // Three leftward drags then two rightward ones. The page goes 2, 3, 4 and back to 3, 2,
        // while the truck stops at 3840 for pages 3 and 4 because zone 3 is the highest unlocked.
        float[] truckAfter = { 1920, 3840, 3840, 3840, 1920 };
        float[] pageAfter = { 2, 3, 4, 3, 2 };
        for (int i = 0; i < truckAfter.Length; i++)
        {
            Drag(i < 3);
            if (i == 4)
            {
                Host.Run(0.3f);
                // On the last drag the truck drives back, so mid-drive its render is mirrored
                // (negative x scale); once stopped it faces forward again.
                Assert.True(render.localScale.x < 0);
            }
            Host.Run(1.2f);
            Assert.Equal(truckAfter[i], truck.localPosition.x, 1);
            Assert.True(render.localScale.x > 0);
            // The render is offset by (1 - page) * 1920, for example -1920 on page 2.
            Assert.Equal((1 - pageAfter[i]) * 1920, render.localPosition.x, 1);
            Assert.True(Mathf.Abs(road.localPosition.x) <= 1000);
            // The road stays within ±1000 of the origin and always differs from -page * 1920 by a
            // whole multiple of its 1000 width.
            Assert.Equal(0, System.Math.IEEERemainder(road.localPosition.x + pageAfter[i] * 1920, 1000), 1);
        }
    }

    private Transform[] Flights() => _canvas.Cast<Transform>().ToArray();

    private static float[] X(Transform[] flights) => flights.Select(f => (float)System.Math.Round(f.position.x, 2)).ToArray();

    [Fact]
    public void EffectsFlyUnderTheMainCanvasAndGoOnArrival()
    {
        GameObject fx = Host.CreatePrefab("Fx");
        Vector3 end = new Vector3(10, 0, 0);
        Transform target = new GameObject("Target").transform;
        int ends = 0, completes = 0;
        // Three flights from 0 to 10, each taking 0.5 s and starting 0.1 s after the previous one,
        // are created inactive.
        EffectHelper.PlayPlusFX(Vector3.zero, end, fx, 3, 0.5f, 0.1f, () => ends++, () => completes++);
        Transform[] flights = Flights();
        Assert.Equal(3, flights.Count(f => !f.gameObject.activeSelf));
        Host.Run(0.35f);
        // At 0.35 s the flights have run 0.35, 0.25 and 0.15 s of their 0.5 s, so they sit at 7, 5
        // and 3.
        Assert.Equal(new[] { 7f, 5f, 3f }, X(flights));
        Assert.Equal((0, 0), (ends, completes));
        Host.Run(0.4f);
        // By 0.75 s all have arrived: three end callbacks, one complete callback, and every flight
        // removed from the canvas.
        Assert.Equal((3, 1, 0), (ends, completes, _canvas.childCount));

        // Timings whose sums are not exact in float: each flight still ends at its end.
        EffectHelper.PlayPlusFXTransfrom(target, end, fx, 3, 0.4f, 0.25f, () => ends++, () => completes++);
        EffectHelper.PlayPlusFollow(target, end, fx, 3, 0.5f, 0.4f);
        Host.Run(0.1f);
        target.position = new Vector3(0, 4, 0);
        Host.Run(0.2f);
        flights = Flights().Where(f => f.gameObject.activeSelf).ToArray();
        // Flights launched after the target moved start from its new place. The second
        // PlayPlusFXTransfrom flight is an eighth of the way from (0, 4) to (10, 0), at (1.25,
        // 3.5).
        Assert.Equal(new[] { 7.5f, 1.25f, 6f, 2f }, X(flights));
        Assert.Equal(new[] { 0f, 3.5f, 0f, 3.2f }, flights.Select(f => (float)System.Math.Round(f.position.y, 2)));
        Host.Run(0.65f);
        // PlayPlusFollow was given no callbacks, so only the three transfer flights add to the
        // counts.
        Assert.Equal((6, 2, 0), (ends, completes, _canvas.childCount));

        EffectHelper.PlayPlusFXSphere(Vector3.zero, end, fx, 2f, 4, 1f, 0f, () => ends++, () => completes++);
        flights = Flights();
        Host.Run(0.1f);
        Vector3[] ring = flights.Select(f => f.position).ToArray();
        Assert.All(ring, p => Assert.InRange(p.magnitude, 0.6f, 2f));
        // The four sphere flights leave in directions 90 degrees apart: neighbours are
        // perpendicular and the first and third are opposite.
        Assert.Equal(0f, Vector3.Dot(ring[0].normalized, ring[1].normalized), 3);
        Assert.Equal(-1f, Vector3.Dot(ring[0].normalized, ring[2].normalized), 3);
        Host.Run(0.65f);
        Assert.Equal((10, 3, 0), (ends, completes, _canvas.childCount));

        EffectHelper.PlayPlusSpread(Vector3.zero, end, fx, 2f, 3, 0.2f, 0.1f, 0.5f, 0.4f, () => completes++);
        flights = Flights();
        Host.Run(0.25f);
        Assert.All(flights, f => Assert.InRange(f.position.magnitude, 0.4f, 2f));
        Host.Run(0.6f);
        // Spread flights leave one at a time: two remain at 0.85 s, and none at 1.25 s.
        Assert.Equal(2, _canvas.childCount);
        Host.Run(0.4f);
        Assert.Equal((4, 0), (completes, _canvas.childCount));

        EffectHelper.PlayPlusLinear(Vector3.zero, end, fx, 2, 0.5f, 0.2f, 2f, f => f.localScale = Vector3.one * 3);
        EffectHelper.PlayPlusLinear(Vector3.zero, target, fx, 1, 0.5f, 0f);
        EffectHelper.PlayPlusBezier(Vector3.zero, end, new Vector3(5, 10, 0), fx, 0.05f, 0.4f);
        flights = Flights();
        Assert.Equal(new[] { true, false, true, false }, flights.Select(f => f.gameObject.activeSelf));
        Host.Run(0.1f);
        target.position = new Vector3(20, 0, 0);
        Host.Run(0.15f);
        // The first linear flight is halfway to 10 at 0.25 s. The second, starting 0.2 s later, is
        // a tenth of the way. The flight aimed at the target follows it to (20, 0, 0), so it is
        // halfway at 10.
        Assert.Equal(new[] { 5f, 1f, 10f, 7.5f }, X(flights));
        Assert.Equal(3.75f, flights[3].position.y, 2);
        Assert.Equal(4.5f, flights[0].localScale.x, 2);
        Host.Run(0.5f);
        Assert.Equal(0, _canvas.childCount);
    }
}
