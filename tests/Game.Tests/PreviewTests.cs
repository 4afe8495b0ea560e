/*
 * Builds the shop scene with its skill preview out of generated prefabs and configs, then drives
 * PreviewManager and ShopManager. Each test reads back animator trigger logs, the active children
 * of the preview's roots and the played audio clips as comma-joined strings. The constructor
 * places the sprite, prefab and effect factories as resources and fills the config singletons
 * before anything wakes. The shop root stays inactive until Open has set the player type, because
 * the preview reads that type when the root is first activated. A test then steps the host clock
 * and compares the strings with one loop of the expected preview.
 */
using System.Linq;
using Cydavia.Entity.PC;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Xunit;
using static PlayerType;

public class PreviewTests : GameTest
{
    /// <summary>
    /// Built inactive so that no shop component starts before Open has written
    /// GamePrefs.PlayerType.
    /// </summary>
    private readonly GameObject _root;
    private readonly ShopManager _shop;
    private readonly PreviewManager _preview;

    // The shop with its skill preview, as the engine loads it; each effect prefab is named for its use.
    public PreviewTests()
    {
        // Knob sprites are named "F" and "E", which is what the Level helper in the arrow test
        // reads back, giving strings such as "F,E,E,E,E".
        SpriteFactory sprites = ScriptableObject.CreateInstance<SpriteFactory>();
        Set(sprites, "_levelKnobFull", Host.CreateSprite("F", 8, 8));
        Set(sprites, "_levelKnobEmpty", Host.CreateSprite("E", 8, 8));
        // One sprite per ControlButtonType name, so the Buttons helper can report each action
        // button by its sprite name, such as "Attack" or "Jump".
        Set(sprites, "_controlButtons", System.Enum.GetNames(typeof(ControlButtonType)).Select(n => Host.CreateSprite(n, 8, 8)).ToArray());
        Host.PlaceResource("SpriteFactory", sprites);

        PrefabFactory prefabs = ScriptableObject.CreateInstance<PrefabFactory>();
        // One preview character per player type, in the order Alex, Dlex, Clex, each built by
        // Character.
        Set(prefabs, "_previewCharacters", new[] { Alex, Dlex, Clex }.Select(Character).ToArray());
        // Child returns the new child, so the prefab registered here is the child's parent: the
        // root that holds a Text named "Text".
        Set(prefabs, "_shopInGameSoldOut", Child(Prefab("SoldOut"), "Text", typeof(Text)).transform.parent.gameObject);
        Set(prefabs, "_shopActionButton", Child(Prefab("Select", typeof(Button)), "Text", typeof(Text)).transform.parent.gameObject);
        GameObject stats = Prefab("Stats", typeof(ShopInspectorStats));
        foreach (string f in new[] { "_icon", "_txtValue", "_txtDelta", "_lockObj", "_highlightObj" })
        {
            // Fields ending in "Obj" get the bare child GameObject; the others get a Graphic,
            // which is an Image for _icon and a Text for the rest.
            Set(stats.GetComponent<ShopInspectorStats>(), f, f.EndsWith("Obj") ? Child(stats, f) : (object)Child(stats, f, f == "_icon" ? typeof(Image) : typeof(Text)).GetComponent<Graphic>());
        }
        Set(prefabs, "_shopInspectorStats", stats);
        GameObject button = Prefab("Button", typeof(PreviewButton));
        Set(button.GetComponent<PreviewButton>(), "_image", Child(button, "Icon", typeof(Image)).GetComponent<Image>());
        Set(prefabs, "_previewButton", button);
        Set(prefabs, "_previewLevelDot", Prefab("Dot", typeof(Image)));
        Host.PlaceResource("PrefabFactory", prefabs);
        EffectFactory effects = ScriptableObject.CreateInstance<EffectFactory>();
        Set(effects, "_landing", Fx("Landing"));
        Host.PlaceResource("EffectFactory", effects);
        // Only these clips exist as resources, so Played can only ever list these names and the
        // Hit clips.
        foreach (string sound in new[] { "PlayerJump", "PlayerLanding", "PlayerThrow", "AlexSkill02" })
        {
            Host.PlaceResource("Sounds/" + sound, Host.CreateAsset<AudioClip>(sound));
        }

        PlayerConfig config = PlayerConfig.Instance;
        AttackDataConfig attacks = ScriptableObject.CreateInstance<AttackDataConfig>();
        // Every gun data of the fresh attack config shares the same bullet and hit effects, so the
        // Shooting row expects "BulletHit" for each shot.
        foreach (GunData gun in Get<GunData[]>(attacks, "_gunDatas"))
        {
            Set(gun.NormalBullet, "_bulletPreview", Fx("Bullet"));
            Set(gun.NormalBullet, "_hitEffect", Fx("BulletHit"));
        }
        Set(config, "_attackConfig", attacks);
        // Hit1 to Hit5 line up with the five ground hits, so three hits play "Hit1,Hit2,Hit3".
        Set(config, "_groundAttackSounds", Enumerable.Range(1, 5).Select(i => Host.CreateAsset<AudioClip>("Hit" + i)).ToArray());
        PlayerEffectConfig look = PlayerLevelConfig.Instance.GetEffectConfig(1);
        // Slash1 to Slash5, one per ground hit, which appear in Effects as
        // "Slash1,Damage,Slash2,Damage,…".
        Set(look, "_groundAttacks", Enumerable.Range(1, 5).Select(i => Fx("Slash" + i)).ToArray());
        Set(look, "_throwAttacks", new[] { Fx("Throw"), Fx("Throw"), Fx("Throw") });
        Set(look, "_groundAttackDamage", Pair());
        // Every damage slot is a Pair, so an ordinary hit shows "Damage" and the last air hit
        // shows "Last".
        Set(look, "_airAttackDamages", Enumerable.Range(0, 3).Select(i => (DoubleGameObject)Pair()).ToArray());
        Set(look, "_airAttack", Fx("AirSlash"));
        Set(look, "_doubleJumpAttack", Fx("Kick"));
        MainCanvas();
        DlexConfig dlex = Hero<DlexConfig>();
        Set(dlex.DefendData, "_shieldEffect", Fx("Shield"));
        Set(dlex.DefendData, "_hitEffect", Fx("Spark"));
        ClexConfig clex = Hero<ClexConfig>();
        Set(clex.SkillData, "_laserPreview", Fx("Laser"));
        // Slot 0 is left null while Dlex and Clex get the hero configs built above.
        Set(ShopConfig.Instance.CostumeConfig, "_heroConfigs", new HeroConfig[] { null, dlex, clex });

        _root = Inactive("Shop", typeof(ShopManager));
        _shop = _root.GetComponent<ShopManager>();
        GameObject carousel = Part(_root, "Carousel", typeof(ShopSelectCharacter));
        foreach (string f in new[] { "_btnRight", "_btnLeft", "_circleRoot", "_buttonRoot" })
        {
            // Names starting with "_btn" get a Button component; the roots get a plain Transform.
            Set(carousel.GetComponent<ShopSelectCharacter>(), f, f.StartsWith("_btn") ? Child(carousel, f, typeof(Button)).GetComponent<Button>() : (object)Child(carousel, f).transform);
        }
        GameObject inspector = Part(_root, "Inspector", typeof(ShopInspector));
        foreach (string f in new[] { "_costumeRoot", "_skillRoot", "_skillStatsRoot", "_skillLevelKnobRoot", "_miscRoot", "_miscStatsRoot" })
        {
            Set(inspector.GetComponent<ShopInspector>(), f, Child(inspector, f).transform);
        }
        Set(_shop, "_inspector", inspector.GetComponent<ShopInspector>());

        // The preview sits under a "Panel" child of the shop; the tab test moves that panel and
        // checks where it lands.
        GameObject preview = Part(Child(_root, "Panel"), "Preview", typeof(PreviewManager));
        _preview = preview.GetComponent<PreviewManager>();
        foreach (string f in new[] { "_bulletRoot", "_effectRoot", "_actionButtonRoot", "_navigateLevelRoot" })
        {
            Set(_preview, f, Child(preview, f).transform);
        }
        foreach (string f in new[] { "_wolf1Transform", "_wolf2Transform", "_birdTransform", "_monkeyTransform" })
        {
            // Each enemy carries an Animator and a SpriteRenderer because the tests read its
            // trigger log and its hit-flash colour.
            Set(_preview, f, Child(preview, f, typeof(Animator), typeof(SpriteRenderer)).transform);
        }
        Set(_preview, "_navigateRoot", Child(preview, "Navigate"));
        foreach (string f in new[] { "_btnNavigateLeft", "_btnNavigateRight" })
        {
            Set(_preview, f, Child(preview, f, typeof(Button)).GetComponent<Button>());
        }
        Set(_preview, "_monkeyPreviewBullet", Fx("Banana"));
        Set(_preview, "_monkeyBulletExplodeFX", Fx("Splat"));
    }

    /// <summary>
    /// Every effect is a SpriteRenderer prefab named for its use; Effects strips the "(Clone)"
    /// suffix to get that name back.
    /// </summary>
    private static GameObject Fx(string name) => Prefab(name, typeof(SpriteRenderer));

    /// <summary>
    /// A DoubleGameObject whose first piece is "Damage" and whose last piece is "Last", set by
    /// reflection.
    /// </summary>
    private static object Pair()
    {
        object pair = new DoubleGameObject();
        Set(pair, "_first", Fx("Damage"));
        Set(pair, "_last", Fx("Last"));
        return pair;
    }

    // Alex wears costume i as hat i and shirt i; each has a shoulder to hold Clex's laser.
    private static GameObject Character(PlayerType type)
    {
        // The character needs a SortingGroup, an Animator for the trigger log and a
        // SpriteRenderer.
        GameObject character = Prefab(type.ToString(), typeof(SortingGroup), typeof(Animator), typeof(SpriteRenderer));
        Child(Child(Child(character, "All"), "BodyAll"), "Shoulder_R_1");
        if (type == Alex)
        {
            PlayerSkinComponent skin = character.AddComponent<PlayerSkinComponent>();
            foreach (string part in new[] { "hat", "shirt", "gun" })
            {
                Set(skin, "_" + part, Child(character, part, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>());
            }
            // Sprites hat0 to hat2 and shirt0 to shirt2, so Worn can report an outfit as, for
            // example, "hat1 shirt0".
            Set(skin, "_hatSkins", Enumerable.Range(0, 3).Select(i => Host.CreateSprite("hat" + i, 8, 8)).ToArray());
            Set(skin, "_shirtSkins", Enumerable.Range(0, 3).Select(i => Host.CreateSprite("shirt" + i, 8, 8)).ToArray());
        }
        return character;
    }

    // Five ground hits 0.3 s apart.
    private static T Hero<T>() where T : HeroConfig
    {
        // Every GroundAttackData the new config holds gets a ready time of 0.3.
        T hero = ScriptableObject.CreateInstance<T>();
        foreach (GroundAttackData hit in hero.GroundAttackDatas)
        {
            Set(hit, "_readyTime", 0.3f);
        }
        return hero;
    }

    /// <summary>
    /// The player type must be set before activation; one 0.01 s frame lets the start-up code run.
    /// </summary>
    private void Open(PlayerType player = Alex)
    {
        GamePrefs.PlayerType = player;
        _root.SetActive(true);
        Host.Frame(0.01f);
    }

    /// <summary>
    /// Reads a private Transform field of the preview by reflection.
    /// </summary>
    private Transform Field(string name) => Get<Transform>(_preview, name);

    /// <summary>
    /// The Transform of the preview's private _player entity, read each time it is used.
    /// </summary>
    private Transform Player => Get<Cydavia.Entity.PreviewEntity>(_preview, "_player").Transform;

    private Animator Anim => Player.GetComponent<Animator>();

    /// <summary>
    /// Joins, in sibling order, one string for each active direct child; inactive children, such as
    /// pooled ones, are left out.
    /// </summary>
    private static string Shown(Transform root, System.Func<Transform, string> text) =>
        string.Join(",", root.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(text));

    /// <summary>
    /// Skips the first `from` triggers, so passing an earlier TriggerLog.Count shows only the
    /// triggers fired since then.
    /// </summary>
    private static string Triggers(Transform actor, int from = 0) =>
        string.Join(",", actor.GetComponent<Animator>().TriggerLog.Skip(from).Select(Animator.HashName));

    /// <summary>
    /// Collects the play logs of every AudioSource, drops null clips and sorts the names, so only
    /// which sounds played is checked, not their order.
    /// </summary>
    private static string Played() => string.Join(",", Object.FindObjectsOfType<AudioSource>().SelectMany(a => a.PlayLog).Where(c => c != null).Select(c => c.name).OrderBy(n => n));

    private string Effects => Shown(Field("_effectRoot"), t => t.name.Replace("(Clone)", ""));

    private Transform Wolf => Field("_wolf1Transform");

    private string Bullets => Shown(Field("_bulletRoot"), t => t.name);

    private string Buttons => Shown(Field("_actionButtonRoot"), t => t.GetComponent<PreviewButton>().Image.sprite.name);

    /// <summary>
    /// Lists the active enemies in the fixed order wolf1, wolf2, bird, monkey.
    /// </summary>
    private string Enemies => string.Join(",", new[] { "wolf1", "wolf2", "bird", "monkey" }.Where(e => Field("_" + e + "Transform").gameObject.activeSelf));

    [Fact]
    public void GroundAttackPressesEachHitAndKnocksTheWolfBackInALoop()
    {
        // Opens as Alex and runs HoldAction for a second before switching skills.
        Open();
        // Replaced mid-hold, the held button goes back to the pool let out.
        _preview.PreviewSkill(SkillType.HoldAction, 1);
        Host.Run(1f);
        // Level 2 shows three attack buttons, one per hit, all at full scale.
        _preview.PreviewSkill(SkillType.GroundAttack, 2);
        Transform[] buttons = Field("_actionButtonRoot").Cast<Transform>().ToArray();
        Assert.Equal("Attack,Attack,Attack", Buttons);
        Assert.All(buttons, b => Assert.Equal(1f, b.localScale.x));
        Assert.Equal(new Vector3(320, 0, 0), Wolf.localPosition);
        // Marks the current trigger count so that the HoldAction triggers are left out of the
        // checks below.
        int from = Anim.TriggerLog.Count;

        // The wolf walks in while the player stands; the first press comes at 1 s.
        Host.Run(1.05f);
        // The wolf walks from x 320 to x 100 within 1.05 s; only the first button is shrunk, as
        // the pressed one.
        Assert.Equal(100f, Wolf.localPosition.x, 2);
        Assert.Equal("Stand,Attack1", Triggers(Player, from));
        Assert.Equal(new[] { true, false, false }, buttons.Select(b => b.localScale.x < 1));
        Host.Run(0.1f);
        // Skipping the wolf's first trigger leaves only what it did after the skill switch.
        Assert.Equal("WalkAttack,Stun1", Triggers(Wolf, 1));
        // A hit tints the wolf away from white, and 0.2 s later it is white again.
        Assert.NotEqual(Color.white, Wolf.GetComponent<SpriteRenderer>().color);
        Host.Run(0.2f);
        Assert.Equal(Color.white, Wolf.GetComponent<SpriteRenderer>().color);

        // Three hits, then the wolf is knocked down to x 250.
        Host.Run(0.9f);
        // At 270 degrees about z the wolf lies knocked down at x 250, and every button is back at
        // scale 1.
        Assert.Equal("Stand,Attack1,Attack2,Attack3,Stand", Triggers(Player, from));
        Assert.Equal("WalkAttack,Stun1,Stun2,Stun1", Triggers(Wolf, 1));
        Assert.Equal(new Vector3(250, 0, 0), Wolf.localPosition);
        Assert.Equal(270f, Wolf.eulerAngles.z, 2);
        Assert.Equal("Slash1,Damage,Slash2,Damage,Slash3,Damage", Effects);
        Assert.Equal("Hit1,Hit2,Hit3", Played());
        Assert.All(buttons, b => Assert.Equal(1f, b.localScale.x));

        // At 2.9 s it all starts again.
        Host.Run(0.7f);
        // The restart puts the wolf upright again at x 309 and the player back at the origin.
        Assert.Equal(309f, Wolf.localPosition.x, 2);
        Assert.Equal(0f, Wolf.eulerAngles.z, 2);
        Assert.Equal("WalkAttack,Stun1,Stun2,Stun1,WalkAttack", Triggers(Wolf, 1));
        Assert.Equal(Vector3.zero, Player.localPosition);
    }

    // One loop and the start of the next: buttons|player|the enemy|enemies shown|effects|sounds.
    [Theory]
    [InlineData(Alex, SkillType.GroundAttack, 0, 2.6f, "wolf1", "Attack,Attack|Stand,Attack1,Attack2,Stand|WalkAttack,WalkAttack,Stun1,Stun2,WalkAttack|wolf1|Slash1,Damage,Slash2,Damage|Hit1,Hit2")]
    [InlineData(Dlex, SkillType.GroundAttack, 3, 3.5f, "wolf1", "Attack,Attack,Attack,Attack,Attack|Stand,Attack1,Attack2,Attack3,Attack4,Attack5,Stand|WalkAttack,WalkAttack,Stun1,Stun2,Stun1,Stun2,Stun1,WalkAttack|wolf1|Damage,Damage,Damage,Damage,Damage|")]
    [InlineData(Alex, SkillType.AirAttack, 3, 3.2f, "wolf1", "Jump,Attack,Attack|Stand,Jump,AirAttack,Jump,AirAttack,Jump,Stand|WalkAttack,Stun1,Stun2,WalkAttack|wolf1|Damage,Last,Landing|")]
    [InlineData(Alex, SkillType.DoubleJump, 1, 3f, "bird", "Jump,Jump|Stand,Jump,DoubleJump,Stand|||Landing,Landing|PlayerJump,PlayerJump,PlayerLanding")]
    [InlineData(Alex, SkillType.DoubleJump, 2, 3f, "bird", "Jump,Jump|Stand,Jump,DoubleJumpAttack,Stand|Fly,Stun1,Fly|bird|Damage,Landing|PlayerJump,PlayerJump,PlayerLanding")]
    [InlineData(Alex, SkillType.HoldThrow, 2, 3.2f, "wolf2", "Right,Right|Stand,Walk,Grab,Throw,Stand|Stand,Stun2,Stand|wolf1,wolf2|Throw|PlayerThrow")]
    [InlineData(Alex, SkillType.Shooting, 5, 2.8f, "wolf2", "Shooting|Stand,Shoot,Shoot,Shoot,Stand|Stand,Stun2,Stun1,Stun2,Stand|wolf1,wolf2|BulletHit,BulletHit,BulletHit|")]
    [InlineData(Alex, SkillType.SpecialSkill, 2, 3.1f, "wolf2", "Skill|Stand,Skill,Stand|WalkAttack,WalkAttack,Stun2,WalkAttack|wolf1,wolf2||AlexSkill02")]
    [InlineData(Clex, SkillType.SpecialSkill, 1, 3.75f, "wolf1", "Skill|Stand,Skill,Stand|WalkAttack,WalkAttack,Stun1,WalkAttack|wolf1,wolf2||")]
    [InlineData(Alex, SkillType.RunAttack, 3, 2.5f, "wolf2", "Right,Right,Attack|Stand,Run,RunAttack,Stand|Stand,Stun2,Stand|wolf1,wolf2||")]
    [InlineData(Dlex, SkillType.HoldAction, 0, 4.4f, "monkey", "Attack|Stand,Defend,DefendHit,Defend,DefendHit,Stand|Stand,PreAttack,Attack,Stand,PreAttack,Attack,Stand|monkey|Spark,Splat,Spark,Splat|")]
    public void EachSkillPlaysItsOwnLoop(PlayerType player, SkillType skill, int level, float loop, string enemy, string played)
    {
        // Buttons and enemies are read right after PreviewSkill, before the clock runs; loop +
        // 0.05 s covers one loop and the start of the next.
        Open(player);
        _preview.PreviewSkill(skill, level);
        string buttons = Buttons, shown = Enemies;
        Host.Run(loop + 0.05f);

        // The six results are joined with "|" in the order the InlineData strings list them; the
        // enemy column follows the enemy named in the row.
        Assert.Equal(played, string.Join("|", buttons, Triggers(Player), Triggers(Field("_" + enemy + "Transform")), shown, Effects, Played()));
    }

    // Hat and shirt of the preview character and of the carousel's Alex.
    private string Worn => string.Join(" ", new[] { Player, Get<Transform[]>(ShopManager.SelectCharacter, "_characters")[0] }
        .SelectMany(c => new[] { "_hat", "_shirt" }.Select(part => Get<SpriteRenderer>(c.GetComponent<PlayerSkinComponent>(), part).sprite.name)));

    [Fact]
    public void CostumePiecesGoOnBothCharactersOverTheSavedOnes()
    {
        // Two combos exist, so SetCombo(0) has a combo to apply.
        Set(ShopConfig.Instance.CostumeConfig, "_combos", new[] { new CostumeCombo(), new CostumeCombo() });
        // Only the hat is saved as 1, so the saved outfit is hat1 shirt0.
        GamePrefs.PlayerHatIndex = 1;
        Open();
        // Inside the preview only its own character carries a PlayerSkinComponent.
        Assert.Single(_preview.GetComponentsInChildren<PlayerSkinComponent>());
        Assert.Equal("hat1 shirt0 hat1 shirt0", Worn);

        // PreviewHat changes only the hat on both characters.
        _preview.PreviewHat(2);
        Assert.Equal("hat2 shirt0 hat2 shirt0", Worn);
        // Each piece preview starts again from the saved outfit, so the hat returns to hat1 while
        // the shirt changes.
        _preview.PreviewShirt(2);
        Assert.Equal("hat1 shirt2 hat1 shirt2", Worn);
        _preview.SetCombo(0);
        Assert.Equal("hat0 shirt0 hat0 shirt0", Worn);
        // Unfocusing the item puts the saved outfit back on both characters.
        _shop.UnfocusItem();
        Assert.Equal("hat1 shirt0 hat1 shirt0", Worn);

        // Once the preview is gone, the shop's events no longer reach it.
        Object.Destroy(_preview.gameObject);
        Host.Frame(0.01f);
        _shop.SwitchTab(ShopManager.Tab.Costume);
        ShopManager.SelectCharacter.SelectAlex();
        // After these shop events only one skin component is left in the scene.
        Assert.Single(Object.FindObjectsOfType<PlayerSkinComponent>());
    }

    [Fact]
    public void LeavingAnItemStopsThePreviewAndTabsAndArrowsMoveIt()
    {
        // The panel starts at (5, 6), so that the Skill tab can be seen putting it back there.
        Transform panel = _preview.transform.parent;
        panel.localPosition = new Vector3(5, 6, 0);
        Open();
        _shop.SwitchTab(ShopManager.Tab.Skill);
        // The Skill tab scales the preview to 1.8; after 1.4 s of Shooting its scale is 1.
        Assert.Equal(1.8f, _preview.transform.localScale.x, 3);
        _preview.PreviewSkill(SkillType.Shooting, 5);
        Host.Run(1.4f);
        Assert.Equal(1f, _preview.transform.localScale.x, 3);
        Assert.NotEqual("", Effects + Bullets);
        // Shooting sets the HasGun bool, which unfocusing must clear.
        Assert.True(Anim.GetBool(TriggerHelper.HasGun));

        _shop.UnfocusItem();
        Host.Frame(0.01f);
        // Counts the triggers after unfocusing; three more seconds add none, so the loop has
        // stopped.
        int shots = Anim.TriggerLog.Count;
        Host.Run(3f);
        Assert.Equal(shots, Anim.TriggerLog.Count);
        Assert.EndsWith("Stand", Triggers(Player));
        Assert.Equal(Vector3.zero, Player.localPosition);
        Assert.False(Anim.GetBool(TriggerHelper.HasGun));
        Assert.False(Get<GameObject>(_preview, "_navigateRoot").activeSelf);
        Assert.Equal("", Shown(Field("_actionButtonRoot"), t => t.name) + Enemies + Effects + Bullets);

        // The Costume tab scales the preview to (0, 0, 1), the Misc tab moves the panel to (9999,
        // 9999), and the Skill tab restores both.
        _shop.SwitchTab(ShopManager.Tab.Costume);
        Assert.Equal(new Vector3(0, 0, 1), _preview.transform.localScale);
        _shop.SwitchTab(ShopManager.Tab.Misc);
        Assert.Equal(new Vector3(9999, 9999, 0), panel.localPosition);
        _shop.SwitchTab(ShopManager.Tab.Skill);
        Assert.Equal(new Vector3(5, 6, 0), panel.localPosition);
        Assert.Equal(Vector3.one * 1.8f, _preview.transform.localScale);

        // The arrows step the level within 1 to 5 and replay it.
        _preview.PreviewSkill(SkillType.GroundAttack, 1);
        // Level lists the knob sprites and adds " <" or " >" for each arrow that is visible.
        Button left = Get<Button>(_preview, "_btnNavigateLeft"), right = Get<Button>(_preview, "_btnNavigateRight");
        string Level() => Shown(Field("_navigateLevelRoot"), t => t.GetComponent<Image>().sprite.name) + (left.gameObject.activeSelf ? " <" : "") + (right.gameObject.activeSelf ? " >" : "");
        // At level 1 the left arrow is hidden; at level 2 both arrows show and three attack
        // buttons appear.
        Assert.Equal("F,E,E,E,E >", Level());
        right.onClick.Invoke();
        Assert.Equal("E,F,E,E,E < >", Level());
        Assert.Equal("Attack,Attack,Attack", Buttons);
        // Four more clicks go from level 2 to level 5, where the right arrow hides.
        for (int i = 0; i < 4; i++)
        {
            right.onClick.Invoke();
        }
        Assert.Equal("E,E,E,E,F <", Level());
        // Skipping the triggers fired before the replays, 2.25 s of level 5 shows all five
        // attacks.
        Host.Run(2.25f);
        Assert.Equal("Attack1,Attack2,Attack3,Attack4,Attack5", Triggers(Player, shots));
    }
}
