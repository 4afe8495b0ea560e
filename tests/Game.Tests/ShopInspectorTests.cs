/*
 * Checks the shop screen's carousel, inspector and tooltip. The constructor writes sprite and
 * prefab factories as resources, sets the player and shop configs, and builds an inactive shop
 * root whose carousel, inspector and tooltip fields are filled by name with Set. Each test calls
 * Open to activate that root and then drives ShopManager or ShopInspector directly. The helpers
 * read private fields back with Get so that whole panels can be compared as strings. Rows flattens
 * the active stat rows, and the carousel is read through its characters, the circle's z angle and
 * the last child of its button root.
 */
using System.Linq;
using Cydavia.Entity.PC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopInspectorTests : GameTest
{
    private readonly ShopManager _shop;
    private readonly ShopSelectCharacter _carousel;
    private readonly ShopInspector _inspector;
    private readonly TooltipPanel _tooltip;

    // The shop screen as the engine loads it, with its prefabs. Player level 1: damage 20, critical 24.
    public ShopInspectorTests()
    {
        // The knob sprites are named Full, New and Empty, and the skill test keeps only the first
        // letter of each knob's sprite name, which gives the F, N and E in its expected strings.
        SpriteFactory sprites = ScriptableObject.CreateInstance<SpriteFactory>();
        foreach (string knob in new[] { "Full", "New", "Empty" })
        {
            Set(sprites, "_levelKnob" + knob, Host.CreateSprite(knob, 8, 8));
        }
        Host.PlaceResource("SpriteFactory", sprites);

        PrefabFactory prefabs = ScriptableObject.CreateInstance<PrefabFactory>();
        // The carousel previews are in the order Alex, Dlex, Clex, so carousel index 0 is Alex and
        // index 1 is Dlex, which is what the buy test saves. Each preview has a SpriteRenderer
        // because the carousel tints it by depth.
        Set(prefabs, "_previewCharacters", new[] { "Alex", "Dlex", "Clex" }.Select(n => Prefab(n, typeof(SpriteRenderer))).ToArray());
        // Add returns the Text on a child named Text, so .transform.parent.gameObject leads back
        // to the prefab root, which keeps its label as a child.
        Set(prefabs, "_shopInGameSoldOut", Add<Text>(Prefab("SoldOut"), "Text").transform.parent.gameObject);
        Set(prefabs, "_shopActionButton", Add<Text>(Prefab("Action", typeof(Button)), "Text").transform.parent.gameObject);
        ShopBuyButton buy = Prefab("Buy", typeof(Button), typeof(ShopBuyButton)).GetComponent<ShopBuyButton>();
        // The buy button's icon sits one level down, under an IconBox child.
        Set(buy, "_icon", Add<Image>(Child(buy.gameObject, "IconBox"), "Icon"));
        Set(buy, "_text", Add<Text>(buy.gameObject, "Text"));
        Set(prefabs, "_shopBuyButton", buy.gameObject);
        GameObject stats = Prefab("Stats", typeof(ShopInspectorStats));
        ShopInspectorStats row = stats.GetComponent<ShopInspectorStats>();
        Set(row, "_icon", Add<Image>(stats, "Icon"));
        // Fields starting with _txt get a Text child; _lockObj and _highlightObj get plain
        // children, whose activeSelf Rows reports as L and *.
        foreach (string field in new[] { "_txtValue", "_txtDelta", "_lockObj", "_highlightObj" })
        {
            Set(row, field, field.StartsWith("_txt") ? Add<Text>(stats, field) : Child(stats, field));
        }
        // Twelve icons, each sprite named after the ShopInspectorStatsType at its index, so the
        // first word of every row in Rows is the stat's type name, such as HP or Damage.
        Set(row, "_icons", Enumerable.Range(0, 12).Select(i => Host.CreateSprite(((ShopInspectorStatsType)i).ToString(), 8, 8)).ToArray());
        Set(prefabs, "_shopInspectorStats", stats);
        Set(prefabs, "_shopLevelKnob", Prefab("Knob", typeof(Image)));
        Host.PlaceResource("PrefabFactory", prefabs);

        Set(PlayerConfig.Instance, "_attackConfig", ScriptableObject.CreateInstance<AttackDataConfig>());
        // Run attack data at index 2 gets 25 damage, which the RunAttack skill case shows as the
        // previewed delta "Damage 0+25".
        PlayerConfig.Instance.GetRunAttackData(2).SetDamage(25);
        // Slot 0 (Alex) has no hero config. Dlex and Clex each come from Hero, so inspecting them
        // shows Damage 40 and Critical 70 instead of the level-1 player's 20 and 24.
        Set(ShopConfig.Instance.CostumeConfig, "_heroConfigs", new HeroConfig[] { null, Hero<DlexConfig>(), Hero<ClexConfig>() });

        // The root stays inactive while every field is written, so no component starts before it
        // is fully wired; Open is what activates it.
        GameObject root = Inactive("Shop", typeof(ShopManager));
        _shop = root.GetComponent<ShopManager>();
        GameObject carousel = Part(root, "Carousel", typeof(ShopSelectCharacter));
        _carousel = carousel.GetComponent<ShopSelectCharacter>();
        // With this scale range the front character is drawn at 100 and the two farther ones at
        // 50, as the carousel test checks.
        Set(_carousel, "_scaleRange", Range(50, 100));
        Set(_carousel, "_scaleRangeZ", Range(-50, 40));
        Set(_carousel, "_maxDepthColor", Color.gray);
        Set(_carousel, "_btnRight", Add<Button>(carousel, "Right"));
        Set(_carousel, "_btnLeft", Add<Button>(carousel, "Left"));
        // Tilted: the bottom is nearest.
        Transform circle = Child(carousel, "Circle").transform;
        circle.localRotation = Quaternion.Euler(60, 0, 0);
        Set(_carousel, "_circleRoot", circle);
        Set(_carousel, "_buttonRoot", Child(carousel, "Buttons").transform);

        GameObject inspector = Part(root, "Inspector", typeof(ShopInspector));
        _inspector = inspector.GetComponent<ShopInspector>();
        // These are the six section roots that the inspector switches between; each is a plain
        // child transform.
        foreach (string field in new[] { "_costumeRoot", "_skillRoot", "_skillStatsRoot", "_skillLevelKnobRoot", "_miscRoot", "_miscStatsRoot" })
        {
            Set(_inspector, field, Child(inspector, field).transform);
        }
        foreach (string field in new[] { "_txtSkillLevel", "_txtMiscTitle", "_txtMiscContent" })
        {
            Set(_inspector, field, Add<Text>(inspector, field));
        }
        // The shop holds the inspector so that SwitchTab and UnfocusItem can reset or hide it.
        Set(_shop, "_inspector", _inspector);

        GameObject tooltip = Part(root, "Tooltip", typeof(TooltipPanel));
        _tooltip = tooltip.GetComponent<TooltipPanel>();
        Set(_tooltip, "_txtTitle", Add<Text>(tooltip, "T"));
        Set(_tooltip, "_txtContent", Add<Text>(tooltip, "C"));
        Set(_tooltip, "_statsRoot", Child(tooltip, "Stats").transform);
    }

    /// <summary>
    /// Creates a child named name with a T component and returns that component.
    /// </summary>
    private static T Add<T>(GameObject parent, string name) where T : Component => Child(parent, name, typeof(T)).GetComponent<T>();

    private static object Range(float min, float max)
    {
        object range = new RangedFloat();
        // Builds a RangedFloat from its bounds by writing its _min and _max fields.
        Set(range, "_min", min);
        Set(range, "_max", max);
        return range;
    }

    // The first ground hit deals 40 and the last 70; the rest is as the loader gives it.
    private static T Hero<T>() where T : HeroConfig
    {
        T hero = ScriptableObject.CreateInstance<T>();
        Set(hero.GroundAttackDatas[0], "_damage", 40);
        Set(hero.GroundAttackDatas.Last(), "_damage", 70);
        return hero;
    }

    private void Open()
    {
        // Activating the root and stepping one 0.01 s frame runs the components' start-up before
        // any test inspects them.
        _shop.gameObject.SetActive(true);
        Host.Frame(0.01f);
    }

    private Transform Root(string field) => Get<Transform>(_inspector, field);

    // The shown rows under root as "icon valuedelta", L for a lock, * for a highlight.
    private static string Rows(Transform root)
    {
        // Only active children count, so rows an earlier inspection left hidden under the same
        // root never show. A row with icon Damage, value 20 and delta +5 reads "Damage 20+5".
        return string.Join(",", root.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t =>
        {
            ShopInspectorStats row = t.GetComponent<ShopInspectorStats>();
            return Get<Image>(row, "_icon").sprite.name + " " + Get<Text>(row, "_txtValue").text + Get<Text>(row, "_txtDelta").text
                + (Get<GameObject>(row, "_lockObj").activeSelf ? "L" : "") + (Get<GameObject>(row, "_highlightObj").activeSelf ? "*" : "");
        }));
    }

    private Transform[] Characters => Get<Transform[]>(_carousel, "_characters");

    /// <summary>
    /// This is the circle root's world z angle, which Unity reports in 0 to 360, so a backward turn
    /// from 0 reads as 300 rather than -60.
    /// </summary>
    private float Angle => Get<Transform>(_carousel, "_circleRoot").eulerAngles.z;

    /// <summary>
    /// The last child under the button root is the price or select button whose label the tests
    /// read.
    /// </summary>
    private Transform PriceButton => Get<Transform>(_carousel, "_buttonRoot").Cast<Transform>().Last();

    private string PriceText => PriceButton.GetComponentInChildren<Text>().text;

    /// <summary>
    /// The button's onClick is invoked directly, then time is run so the turn can animate. The
    /// default 0.2 s is longer than a full 120 degree step at 800 degrees per second, which takes
    /// 0.15 s.
    /// </summary>
    private void Click(string button, float seconds = 0.2f)
    {
        Get<Button>(_carousel, button).onClick.Invoke();
        Host.Run(seconds);
    }

    [Fact]
    public void CarouselTurnsTheShortWayAndScalesAndTintsByDepth()
    {
        Open();
        _shop.SwitchTab(ShopManager.Tab.Character);

        // The three characters sit on a circle of radius 100, 120 degrees apart, with index 0 at
        // the bottom, which the tilt makes the nearest.
        Assert.Equal(new[] { "0,-100", "-87,50", "87,50" }, Characters.Select(c => $"{c.localPosition.x:0},{c.localPosition.y:0}"));
        Assert.Equal(new[] { 100f, 50f, 50f }, Characters.Select(c => c.localScale.x));
        // Only the nearest character stays white; both far ones get _maxDepthColor because they
        // sit at the same depth.
        Assert.Equal(new[] { Color.white, Color.gray, Color.gray }, Characters.Select(c => c.GetComponent<SpriteRenderer>().color));
        Assert.Equal("Selected", PriceText);

        // Right steps from 0 down to 2, turning 120 degrees backwards in 120 / 800 s.
        Click("_btnRight", 0.075f);
        // After 0.075 s, half of 0.15 s, the circle has turned 60 degrees backwards from 360, so
        // it reads 300.
        Assert.Equal(300f, Angle, 3);
        Host.Run(0.075f);
        Assert.Equal(240f, Angle, 3);
        Assert.Equal(new[] { 50f, 50f, 100f }, Characters.Select(c => c.localScale.x));
        // Index 2 is Clex, not owned, so the button shows its price of 500. The costume rows
        // already show Clex's hero stats.
        Assert.Equal("500", PriceText);
        Assert.Equal("HP 5,Mana 5,Damage 40,Critical 70,GunDamage 20,Ammo 20", Rows(Root("_costumeRoot")));

        // Left steps from 2 up to 0, turning forwards to a full turn.
        Click("_btnLeft", 0.075f);
        // From 240 the turn runs forwards, so after half a step it reads 300 and it finishes at
        // 360, which is 0.
        Assert.Equal(300f, Angle, 3);
        Host.Run(0.075f);
        Assert.Equal(0, _carousel.CharacterIndex);
        Assert.Equal("Selected", PriceText);
    }

    [Fact]
    public void CarouselSelectsBuysAndHidesUnderPopupsAndOtherTabs()
    {
        // 400 gems: enough for Dlex at 300, leaving 100.
        GamePrefs.Gem = 400;
        Open();
        _shop.SwitchTab(ShopManager.Tab.Character);

        // Left steps from 0 to 1, which is Dlex.
        Click("_btnLeft");
        Assert.Equal("300", PriceText);
        PriceButton.GetComponent<Button>().onClick.Invoke();
        Host.Frame(0.01f);
        Assert.Equal(100, GamePrefs.Gem);
        Assert.Equal(PlayerType.Dlex, GamePrefs.PlayerType);
        Assert.Equal("Selected", PriceText);

        // Alex is owned but no longer the selected player, so the button reads Select until it is
        // pressed.
        Click("_btnRight");
        Assert.Equal("Select", PriceText);
        PriceButton.GetComponent<Button>().onClick.Invoke();
        Host.Frame(0.01f);
        Assert.Equal(PlayerType.Alex, GamePrefs.PlayerType);
        Assert.Equal("Selected", PriceText);
        Click("_btnLeft");
        Assert.Equal("Select", PriceText);

        // While any PopupBehaviour exists the carousel collapses to scale 0; it returns to 1
        // within 0.02 s after the popup is destroyed.
        GameObject popup = new GameObject("Popup", typeof(PopupBehaviour));
        Host.Frame(0.01f);
        Assert.Equal(0f, _carousel.transform.localScale.x);
        Object.Destroy(popup);
        Host.Run(0.02f);
        Assert.Equal(1f, _carousel.transform.localScale.x);

        // Away from the Character tab the carousel is hidden; back on it, it turns to the saved Alex.
        _shop.SwitchTab(ShopManager.Tab.Costume);
        Host.Frame(0.01f);
        Assert.Equal(0f, _carousel.transform.localScale.x);
        _shop.SwitchTab(ShopManager.Tab.Character);
        Host.Run(0.2f);
        Assert.Equal(0, _carousel.CharacterIndex);
        Assert.Equal(0f, Angle, 3);
        Assert.Equal("Selected", PriceText);
    }

    // Worn costume 0: hat +1 HP +5 ammo, shirt +1 mana. Costume 1: hat +5 damage +2 gun damage, shirt +50% critical +2 HP.
    [Theory]
    [InlineData("hat", 0, "HP 3,Mana 4,Damage 20+5,Critical 24,GunDamage L*,Ammo L")]
    [InlineData("shirt", 0, "HP 4+2,Mana 3,Damage 20,Critical 24+12,GunDamage L,Ammo L")]
    [InlineData("combo", 1, "HP 4+2,Mana 4,Damage 20+5,Critical 24+12,GunDamage 10+2,Ammo 15")]
    [InlineData("none", 1, "HP 4,Mana 4,Damage 20,Critical 24,GunDamage 10,Ammo 15")]
    [InlineData("hero", 1, "HP 5,Mana 5,Damage 40,Critical 70,GunDamage 20,Ammo 20")]
    public void CostumeRowsShowTheWornBonusesAndTheInspectedDelta(string item, int shootingLevel, string rows)
    {
        // Rows swap the inspected piece in for the worn one. Inspecting hat 1 drops the worn hat's
        // +1 HP, so HP reads 3, and adds its +5 damage as a delta. Inspecting shirt 1 drops the
        // worn shirt's +1 mana and gives +2 HP and +12 critical, which is 50% of 24.
        CostumeCombo worn = new CostumeCombo();
        Set(worn.HatBonusData, "_hp", new BonusData(1, 0));
        Set(worn.HatBonusData, "_ammo", new BonusData(5, 0));
        Set(worn.ShirtBonusData, "_mana", new BonusData(1, 0));
        CostumeCombo other = new CostumeCombo();
        Set(other.HatBonusData, "_damage", new BonusData(5, 0));
        Set(other.HatBonusData, "_gunDamage", new BonusData(2, 0));
        Set(other.ShirtBonusData, "_critical", new BonusData(0, 50));
        Set(other.ShirtBonusData, "_hp", new BonusData(2, 0));
        Set(ShopConfig.Instance.CostumeConfig, "_combos", new[] { worn, other });
        // At shooting level 0 the GunDamage and Ammo rows are locked (L); at level 1 they show
        // values 10 and 15.
        GamePrefs.ShootingAttackLevel = shootingLevel;
        Open();

        switch (item)
        {
            case "hat": _inspector.InspectCostumeHat(1); break;
            case "shirt": _inspector.InspectCostumeShirt(1); break;
            case "combo": _inspector.InspectCostumeCombo(1); break;
            case "hero": GamePrefs.PlayerType = PlayerType.Dlex; _inspector.InspectCostumeNone(); break;
            default: _inspector.InspectCostumeNone(); break;
        }

        Assert.Equal(rows, Rows(Root("_costumeRoot")));
    }

    // At player level 1. F, N, E: full, new, empty knobs.
    [Theory]
    [InlineData(false, SkillType.GroundAttack, 1, true, "LEVEL 1", "FNEEE", "Damage 20,Critical 24+1,Combo 2+1")]
    [InlineData(false, SkillType.AirAttack, 1, true, "REQ LEVEL 2", "FNE", "Damage 20,Critical 20+4,Combo 1+1")]
    [InlineData(false, SkillType.SpecialSkill, 3, true, "REQ LEVEL 4", "FFFNE", "Damage 100+20,Combo 3+1")]
    [InlineData(false, SkillType.SpecialSkill, 4, true, "REQ LEVEL 4", "FFFFN", "Damage 120+30,Combo Clear*")]
    [InlineData(false, SkillType.HoldThrow, 1, true, "REQ LEVEL 2", "FNE", "Damage 30+15")]
    [InlineData(false, SkillType.DoubleJump, 0, true, "REQ LEVEL 3", "NEE", "Damage 0+20,DoubleJump On*")]
    [InlineData(false, SkillType.Shooting, 2, true, "REQ LEVEL 3", "FFNEE", "Damage 15,Auto On*,Ammo 15+5,Piercing Off")]
    [InlineData(false, SkillType.Shooting, 2, false, "REQ LEVEL 3", "FFEEE", "Damage 15,Auto Off,Ammo 15,Piercing Off")]
    [InlineData(false, SkillType.RunAttack, 1, true, "REQ LEVEL 5", "F", "Damage 0+25,Run On")]
    [InlineData(false, SkillType.HoldAction, 0, true, "UNLOCKED", "N", "Shield On")]
    [InlineData(true, SkillType.GroundAttack, 0, true, "LEVEL 5", "FFFFF", "Damage 40,Critical 70,Combo 5")]
    [InlineData(true, SkillType.SpecialSkill, 0, true, "LEVEL 5", "FFFFF", "Damage 100,Combo Clear")]
    public void SkillShowsItsLevelKnobsAndRows(bool hero, SkillType skill, int level, bool preview, string levelText, string knobs, string rows)
    {
        GamePrefs.PlayerType = hero ? PlayerType.Dlex : PlayerType.Alex;
        Open();
        _inspector.InspectSkill(skill, 1); // its knobs and rows must go
        // GroundAttack at level 1 with preview shows "FNEEE": one full knob, the next level as
        // New, and the rest Empty. With preview off, the Shooting case shows no New knob and no
        // deltas.
        _inspector.InspectSkill(skill, level, preview);

        Assert.Equal(levelText, Get<Text>(_inspector, "_txtSkillLevel").text);
        // Builds one letter per active knob from the first character of its sprite name.
        Assert.Equal(knobs, string.Concat(Root("_skillLevelKnobRoot").Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<Image>().sprite.name[0])));
        Assert.Equal(rows, Rows(Root("_skillStatsRoot")));
    }

    // Each item replaces a damage booster's text and row.
    [Theory]
    [InlineData("Damage", "Damage Booster: Critical hits deal 12 more damage in the next stage. | Critical 24+12")]
    [InlineData("Mana", "Mana Booster: Start the next stage with 2 more mana. | Mana 3+2")]
    [InlineData("Shield", "Shield Booster: A shield takes 3 hits for you in the next stage. | ")]
    [InlineData("Gem", "Pack: 5 gems. | ")]
    [InlineData("Coin", "Pack: 5 coins. | ")]
    [InlineData("Star", "Pack: 5 stars toward your next level. | ")]
    [InlineData("OneStar", "Pack: A star toward your next level. | ")]
    [InlineData("Misc", "No Ads: No ads between stages. | ")]
    public void MiscItemFillsTheTitleContentAndTooltip(string item, string shown)
    {
        Open();
        Transform target = new GameObject("Item").transform;
        target.position = new Vector3(3, 4, 0);
        ShopProduct pack = new ShopProduct();
        Set(pack, "_name", "Pack");
        // A value of 1 gives the singular "A star" text; every other case uses 5.
        Set(pack, "_value", item == "OneStar" ? 1 : 5);
        _inspector.InspectBooster(Booster.Damage, target);
        switch (item)
        {
            case "Gem": _inspector.InspectGemPack(pack, target); break;
            case "Coin": _inspector.InspectCoinPack(pack, target); break;
            case "Misc": _inspector.InspectMisc("No Ads", "No ads between stages.", target); break;
            case "Star": case "OneStar": _inspector.InspectStarPack(pack, target); break;
            default: _inspector.InspectBooster(System.Enum.Parse<Booster>(item), target); break;
        }
        // One frame lets the tooltip pick up the inspected item and move to its target.
        Host.Frame(0.01f);

        Assert.Equal(shown, Get<Text>(_inspector, "_txtMiscTitle").text + ": " + Get<Text>(_inspector, "_txtMiscContent").text + " | " + Rows(Root("_miscStatsRoot")));
        // The tooltip must mirror the inspector's misc title, content and stat rows exactly.
        Assert.Equal(shown, Get<Text>(_tooltip, "_txtTitle").text + ": " + Get<Text>(_tooltip, "_txtContent").text + " | " + Rows(Get<Transform>(_tooltip, "_statsRoot")));
        // The tooltip is placed at the target's world position, (3, 4, 0) here.
        Assert.Equal(target.position, _tooltip.transform.position);
        // Showing a misc item hides the costume section.
        Assert.False(Root("_costumeRoot").gameObject.activeSelf);
    }

    [Fact]
    public void PanelReturnsToTheCharacterOnTabSwitchOrUnfocusAndHidesOnMisc()
    {
        // Clex is a hero, so the character's costume rows read the hero config's 40 damage and 70
        // critical.
        GamePrefs.PlayerType = PlayerType.Clex;
        Open();
        string character = Rows(Root("_costumeRoot"));
        Assert.Equal("HP 5,Mana 5,Damage 40,Critical 70,GunDamage 20,Ammo 20", character);

        _inspector.InspectSkill(SkillType.HoldAction, 0);
        // Unfocusing closes the skill section and brings back the current character's costume
        // rows.
        _shop.UnfocusItem();
        Assert.False(Root("_skillRoot").gameObject.activeSelf);
        Assert.Equal(character, Rows(Root("_costumeRoot")));

        _inspector.InspectMisc("No Ads", "No ads between stages.", _shop.transform);
        // On the Misc tab the whole inspector is hidden and reset to its costume section, with the
        // misc section off; any other tab shows it again.
        _shop.SwitchTab(ShopManager.Tab.Misc);
        Assert.False(_inspector.gameObject.activeSelf);
        Assert.True(Root("_costumeRoot").gameObject.activeSelf);
        Assert.False(Root("_miscRoot").gameObject.activeSelf);
        _shop.SwitchTab(ShopManager.Tab.Skill);
        Assert.True(_inspector.gameObject.activeSelf);
    }
}
