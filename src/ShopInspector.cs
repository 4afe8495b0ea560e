/*
 * Fills a shop side panel with stat rows for one of three views: the character with its costume, a
 * single skill, or a miscellaneous item such as a booster or a currency pack. Each public Inspect
 * method records the view in _currentState, shows its root, empties that root's rows, and then
 * adds new rows with GetInspectorStats, which takes objects from _inspectorStatsPool. Costume rows
 * combine player-level data with CostumeBonusData arrays through BonusInfo, so each row shows a
 * final value plus a delta. Skill rows show either the current and next level of a skill, or fixed
 * values from a HeroConfig. Init must run first, because it creates both pools and subscribes to
 * ShopManager events that return the panel to the character view.
 */
using UnityEngine;
using UnityEngine.UI;
using Cydavia.Entity.PC;

public class ShopInspector : MonoBehaviour {
  #pragma warning disable
  [Header("Costume")]
  [SerializeField] private Transform _costumeRoot;
  
  /// <summary>
  /// The skill view shows rows under _skillStatsRoot, one knob per possible level under
  /// _skillLevelKnobRoot, and the level caption in _txtSkillLevel.
  /// </summary>
  [Header("Skill")]
  [SerializeField] private Transform _skillRoot, _skillStatsRoot;
  [SerializeField] private Transform _skillLevelKnobRoot;
  [SerializeField] private Text      _txtSkillLevel;
  
  /// <summary>
  /// The misc view shows a title, a content text and at most one stat row under _miscStatsRoot.
  /// </summary>
  [Header("Misc")]
  [SerializeField] private Transform _miscRoot, _miscStatsRoot;
  [SerializeField] private Text _txtMiscTitle, _txtMiscContent;
  #pragma warning restore
  
  /// <summary>
  /// One pool serves the stat rows of all three views. A row is placed under whichever root is
  /// passed to GetInspectorStats.
  /// </summary>
  private BasePool _inspectorStatsPool;
  
  /// <summary>
  /// Holds the view last chosen. OnFocusItem and OnSwitchTab read it to decide whether to rebuild
  /// the character view.
  /// </summary>
  private State _currentState;
  
  /// <summary>
  /// A separate pool for level knob images. It is created in InitSkillLevel and used only by
  /// SetSkillLevel.
  /// </summary>
  private BasePool _levelKnobPool;
  
  /// <summary>
  /// Reads the ShopConfig singleton again on every access, so nothing is cached between calls.
  /// </summary>
  private ShopCostumeConfig _costumeConfig => SingletonScriptableObject<ShopConfig>.Instance.CostumeConfig;  
  
  #region COSTUME
  
  /// <summary>
  /// Previews a hat. The shirt currently worn gives the base total, and the chosen combo's hat
  /// bonus gives the delta shown on each row.
  /// </summary>
  public void InspectCostumeHat(int comboID) {
    InspectCostume();
    CostumeBonusData hatBonus = _costumeConfig.GetCombo(comboID).HatBonusData;
    
    // CONSTRUCT
    CostumeBonusData shirtData = _costumeConfig.GetCombo(GamePrefs.PlayerShirtIndex).ShirtBonusData;
    CostumeBonusData[] baseData = new CostumeBonusData[] { shirtData };
    CostumeBonusData[] plusData = new CostumeBonusData[] { hatBonus };
    ConstructCostumeStats(baseData, plusData);
  }
  
  /// <summary>
  /// Mirrors InspectCostumeHat with the roles swapped: the hat currently worn is the base, and the
  /// chosen combo's shirt bonus is the delta.
  /// </summary>
  public void InspectCostumeShirt(int comboID) {
    InspectCostume();
    CostumeBonusData shirtBonus = _costumeConfig.GetCombo(comboID).ShirtBonusData;
    
    // CONSTRUCT
    CostumeBonusData hatData = _costumeConfig.GetCombo(GamePrefs.PlayerHatIndex).HatBonusData;
    CostumeBonusData[] baseData = new CostumeBonusData[] { hatData };
    CostumeBonusData[] plusData = new CostumeBonusData[] { shirtBonus };
    ConstructCostumeStats(baseData, plusData);
  }
  
  /// <summary>
  /// Previews a full combo. The base uses the hat and shirt bonuses of combo 0, and both bonuses of
  /// the chosen combo go into the delta.
  /// </summary>
  public void InspectCostumeCombo(int comboID) {
    InspectCostume();
    CostumeBonusData hatBonus = _costumeConfig.GetCombo(comboID).HatBonusData;
    CostumeBonusData shirtBonus = _costumeConfig.GetCombo(comboID).ShirtBonusData;
    
    // CONSTRUCT
    CostumeBonusData shirtData = _costumeConfig.GetCombo(0).ShirtBonusData;
    CostumeBonusData hatData = _costumeConfig.GetCombo(0).HatBonusData;
    CostumeBonusData[] baseData = new CostumeBonusData[] { shirtData, hatData };
    CostumeBonusData[] plusData = new CostumeBonusData[] { hatBonus, shirtBonus };
    ConstructCostumeStats(baseData, plusData);
  }
  
  /// <summary>
  /// Shows the stats of the character itself. On the Character tab, the character highlighted in
  /// ShopSelectCharacter is used in place of the saved player type.
  /// </summary>
  public void InspectCostumeNone() {
    InspectCostume();
    
    // NON HERO
    PlayerType currentPlayer = GamePrefs.PlayerType;
    if (SimpleSingleton<ShopManager>.Instance.CurrentTab == ShopManager.Tab.Character) {
      currentPlayer = (PlayerType) SimpleSingleton<ShopSelectCharacter>.Instance.CharacterIndex;
    }
    
    // A non-hero shows level stats plus the worn hat and shirt. Passing null as the plus bonus
    // makes every delta 0, because GetBonusInfo returns an all-zero BonusInfo for null.
    if (!currentPlayer.IsHero()) {
      CostumeBonusData hatData = _costumeConfig.GetCombo(GamePrefs.PlayerHatIndex).HatBonusData;
      CostumeBonusData shirtData = _costumeConfig.GetCombo(GamePrefs.PlayerShirtIndex).ShirtBonusData;
      var baseData = new CostumeBonusData[] { hatData, shirtData };
      ConstructCostumeStats(baseData, null);
      return;
    }
    
    // HERO
    ConstructHeroStats(SingletonScriptableObject<ShopConfig>.Instance.CostumeConfig.GetHeroConfig(currentPlayer));
  }
  
  /// <summary>
  /// Only records the state. The costume root is shown later by InitCostumeUI.
  /// </summary>
  private void InspectCostume() {
    _currentState = State.Costume;
  }
  
  /// <summary>
  /// Unlike the other views, this does not call ClearInspector. It shows the costume root, calls
  /// SetActiveChildren(false), and then DetachChildren, which unparents every old row so that only
  /// rows added afterwards sit under the root.
  /// </summary>
  private void InitCostumeUI() {
    _costumeRoot.gameObject.SetActive(true);
    _costumeRoot.SetActiveChildren(false);
    _costumeRoot.DetachChildren();
  }
  
  /// <summary>
  /// Rows appear in the order they are added. Damage comes from the first ground attack hit and
  /// Critical from the last one, so GroundAttackHits must not be empty.
  /// </summary>
  private void ConstructHeroStats(HeroConfig config) {
    InitCostumeUI();
    GetInspectorStats(_costumeRoot).Construct(ShopInspectorStatsType.HP, config.Hp);
    GetInspectorStats(_costumeRoot).Construct(ShopInspectorStatsType.Mana, config.Mana);
    GetInspectorStats(_costumeRoot).Construct(ShopInspectorStatsType.Damage, config.GroundAttackHits[0].Damage);
    
    int lastGroundDmg = config.GroundAttackHits.Last().Damage;
    GetInspectorStats(_costumeRoot).Construct(ShopInspectorStatsType.Critical, lastGroundDmg);
    GetInspectorStats(_costumeRoot).Construct(ShopInspectorStatsType.GunDamage, config.GunData.NormalBullet.Damage);
    GetInspectorStats(_costumeRoot).Construct(ShopInspectorStatsType.Ammo, config.GunData.Ammo);
  }
  
  /// <summary>
  /// Builds six rows in a fixed order: HP, Mana and Damage from the level data, Critical from the
  /// ground attack, then GunDamage and Ammo from the gun.
  /// </summary>
  private void ConstructCostumeStats(CostumeBonusData[] baseBonus, CostumeBonusData[] plusBonus) {
    InitCostumeUI();
    PlayerLevelData levelData = SingletonScriptableObject<PlayerLevelConfig>.Instance.GetLevelData(GamePrefs.PlayerLevel);
    
    // HP
    CreateCostumeInspector(levelData.Hp, ShopInspectorStatsType.HP, baseBonus, plusBonus);
    
    // MANA
    CreateCostumeInspector(levelData.Mana, ShopInspectorStatsType.Mana, baseBonus, plusBonus);
    
    // DAMAGE
    CreateCostumeInspector(levelData.Damage, ShopInspectorStatsType.Damage, baseBonus, plusBonus);
    
    // CRITICAL
    PlayerBulletConfig pbConfig = SingletonScriptableObject<PlayerBulletConfig>.Instance;
    // Critical is the damage of the final bullet of the ground attack combo at the saved ground
    // attack level, scaled from the level's base Damage by GetDamage. The array must hold at least
    // one entry.
    BulletData[] gaData = pbConfig.GetGroundAttackData(GamePrefs.GroundAttackLevel);
    BulletData lastGaData = gaData[gaData.Length - 1];
    CreateCostumeInspector(lastGaData.GetDamage(levelData.Damage), ShopInspectorStatsType.Critical, baseBonus, plusBonus);
    
    // PLAYER WEAPON
    GunData gunData = SingletonScriptableObject<PlayerConfig>.Instance.GetGunData(GamePrefs.ShootingAttackLevel);
    // No gun data at the saved shooting level means the gun rows are drawn locked. Each locked row
    // records whether the previewed item would add that bonus.
    if (gunData != null) {
      CreateCostumeInspector(gunData.NormalBullet.Damage, ShopInspectorStatsType.GunDamage, baseBonus, plusBonus);
      CreateCostumeInspector(gunData.Ammo, ShopInspectorStatsType.Ammo, baseBonus, plusBonus);
    }
    else {
      // With plusBonus null, as on the non-hero character view, both flags stay false.
      bool isHaveGunDamageBonus = plusBonus != null ? IsHaveBonus(plusBonus, ShopInspectorStatsType.GunDamage) : false;
      bool isHaveAmmoBonus = plusBonus != null ? IsHaveBonus(plusBonus, ShopInspectorStatsType.Ammo) : false;
      
      GetInspectorStats(_costumeRoot).ConstructLock(ShopInspectorStatsType.GunDamage, isHaveGunDamageBonus);
      GetInspectorStats(_costumeRoot).ConstructLock(ShopInspectorStatsType.Ammo, isHaveAmmoBonus);
    }
  }
  
  /// <summary>
  /// The number on the row is the base stat with the base bonuses applied. The delta is taken from
  /// a separate BonusInfo built from the same base stat with the plus bonuses applied.
  /// </summary>
  private void CreateCostumeInspector(int baseStats, ShopInspectorStatsType type, CostumeBonusData[] baseBonus, CostumeBonusData[] plusBonus) {
    int finalStats = GetBonusInfo(baseStats, baseBonus, type).FinalBonus;
    int delta      = GetBonusInfo(baseStats, plusBonus, type).Delta;
    GetInspectorStats(_costumeRoot).Construct(type, finalStats, delta);
  }
  
  /// <summary>
  /// Starts from baseStats and lets AddBonus add, for every entry, the bonus field that matches
  /// type. Two entries therefore stack into one result. A type outside these six cases leaves the
  /// result at the bare base.
  /// </summary>
  private BonusInfo GetBonusInfo(int baseStats, CostumeBonusData[] bonusDatas, ShopInspectorStatsType type) {
    if (bonusDatas == null) return new BonusInfo(0, 0, 0);
    BonusInfo result = new BonusInfo(baseStats, 0, 0);
    
    for (int i = 0; i < bonusDatas.Length; i++) {
      switch (type) {
        case ShopInspectorStatsType.Ammo: result.AddBonus(bonusDatas[i].Ammo); break;
        case ShopInspectorStatsType.Critical: result.AddBonus(bonusDatas[i].Critical); break;
        case ShopInspectorStatsType.Damage: result.AddBonus(bonusDatas[i].Damage); break;
        case ShopInspectorStatsType.GunDamage: result.AddBonus(bonusDatas[i].GunDamage); break;
        case ShopInspectorStatsType.HP: result.AddBonus(bonusDatas[i].HP); break;
        case ShopInspectorStatsType.Mana: result.AddBonus(bonusDatas[i].Mana); break;
      }
    }
    
    return result;
  }
  
  /// <summary>
  /// Returns true at the first entry whose matching field reports IsHaveBonus. It returns false for
  /// an empty array or an unlisted type. Callers check for null before calling.
  /// </summary>
  private bool IsHaveBonus(CostumeBonusData[] bonusDatas, ShopInspectorStatsType type) {
    for (int i = 0; i < bonusDatas.Length; i++) {
      bool isHaveBonus = false;
      switch (type) {
        case ShopInspectorStatsType.Ammo: isHaveBonus = bonusDatas[i].Ammo.IsHaveBonus; break;
        case ShopInspectorStatsType.Critical: isHaveBonus = bonusDatas[i].Critical.IsHaveBonus; break;
        case ShopInspectorStatsType.Damage: isHaveBonus = bonusDatas[i].Damage.IsHaveBonus; break;
        case ShopInspectorStatsType.GunDamage: isHaveBonus = bonusDatas[i].GunDamage.IsHaveBonus; break;
        case ShopInspectorStatsType.HP: isHaveBonus = bonusDatas[i].HP.IsHaveBonus; break;
        case ShopInspectorStatsType.Mana: isHaveBonus = bonusDatas[i].Mana.IsHaveBonus; break;
      }
      if (isHaveBonus) return true;
    }
    
    return false;
  }
  
  #endregion
  
  #region COMMON
  
  /// <summary>
  /// The pool must exist before InspectCharacterInfo runs, since that call already adds rows.
  /// </summary>
  public void Init() {
    _inspectorStatsPool = new BasePool(SingletonScriptableObject<PrefabFactory>.Instance.ShopInspectorStats, 0);
    
    // The knob pool is created here as well, so InspectSkill can be called only after Init.
    InitSkillLevel();
    InspectCharacterInfo();
    
    // Both events send the panel back to the character view. See OnSwitchTab and OnFocusItem.
    SimpleSingleton<ShopManager>.Instance.OnSwitchTab += OnSwitchTab;
    SimpleSingleton<ShopManager>.Instance.OnFocusItem += OnFocusItem;
  }
  
  /// <summary>
  /// Rebuilds only when focus is lost and another view is showing. Gaining focus leaves the current
  /// view as it is.
  /// </summary>
  private void OnFocusItem(bool isFocus) {
    if (isFocus == false && _currentState != State.Character) {
      InspectCharacterInfo();
    }
  }

  /// <summary>
  /// Restores the character view on any tab change, then hides the whole panel on the Misc tab and
  /// shows it on every other tab.
  /// </summary>
  private void OnSwitchTab(ShopManager.Tab tab) {    
    if (_currentState != State.Character) {
      InspectCharacterInfo();
    }

    gameObject.SetActive(tab != ShopManager.Tab.Misc);
  }  
  
  /// <summary>
  /// Hides all three roots before InspectCostumeNone shows the costume root again.
  /// </summary>
  private void InspectCharacterInfo() {
    _currentState = State.Character;
    ClearInspector();
    InspectCostumeNone();
  }
  
  /// <summary>
  /// Only hides the roots. Their rows stay attached until the matching view detaches them.
  /// </summary>
  private void ClearInspector() {
    _costumeRoot.gameObject.SetActive(false);
    _skillRoot.gameObject.SetActive(false);
    _miscRoot.gameObject.SetActive(false);
  }
  
  /// <summary>
  /// Asks the pool for an object relative to root and returns its ShopInspectorStats component.
  /// Each call adds one more row.
  /// </summary>
  private ShopInspectorStats GetInspectorStats(Transform root) {
    return _inspectorStatsPool.GetObjectRelative(root).GetComponent<ShopInspectorStats>();
  }
  
  /// <summary>
  /// Hides every view, then detaches the old misc rows so that a booster row from an earlier call
  /// does not remain.
  /// </summary>
  private void InitInspectMisc() {
    ClearInspector();
    
    _miscRoot.gameObject.SetActive(true);
    _miscStatsRoot.SetActiveChildren(false);
    _miscStatsRoot.DetachChildren();
    
    _currentState = State.Misc;
  }
  
  #region BOOSTER
  /// <summary>
  /// Fills the misc panel and a tooltip for one booster. statsTransform carries the single stat row
  /// into TooltipPanel, and stays null for boosters that have no row.
  /// </summary>
  public void InspectBooster(Booster type, Transform target) {
    InitInspectMisc();
    
    string title = string.Empty;
    string content = string.Empty;
    Transform statsTransform = null;
    
    switch (type) {
      case Booster.Damage:
        title = "Damage Booster";
        
        BonusData boosterData = SingletonScriptableObject<BoosterConfig>.Instance.DamageCritical;
        // The critical base plus the booster's flat bonus and percent gives the critical increase.
        // That increase is both the delta on the row and the number placed into the content text.
        BonusInfo damageInfo = new BonusInfo(
          PCInfo.CriticalInfo.Base, 
          boosterData.Bonus, 
          boosterData.BonusPercent);
        
        statsTransform = GetInspectorStats(_miscStatsRoot).transform;
        statsTransform.GetComponent<ShopInspectorStats>().Construct(ShopInspectorStatsType.Critical, PCInfo.CriticalInfo.Base, damageInfo.Delta);
        
        content = string.Format(Configs.TextBoosterDamageInspectorFormat, damageInfo.Delta);
        break;
      case Booster.Mana:
        title = "Mana Booster";
        
        // The mana booster shows the current base mana and adds ManaAmount as its delta.
        int manaGem = SingletonScriptableObject<BoosterConfig>.Instance.ManaAmount;
        statsTransform = GetInspectorStats(_miscStatsRoot).transform;
        statsTransform.GetComponent<ShopInspectorStats>().Construct(ShopInspectorStatsType.Mana, PCInfo.ManaInfo.Base, manaGem);
        
        content = string.Format(Configs.TextBoosterManaInspectorFormat, manaGem);
        break;
      // The shield booster has no stat row, so the tooltip gets a null stats transform.
      case Booster.Shield:
        title = "Shield Booster";
        content = string.Format(Configs.TextBoosterShieldInspectorFormat, SingletonScriptableObject<BoosterConfig>.Instance.ShieldAmount);
        break;
    }
    
    // For a Booster value not handled above, the title and content stay empty strings.
    _txtMiscContent.text = content;
    _txtMiscTitle.text = title;
    TooltipPanel.ShowTooltip(title, content, target, statsTransform);
  }
  #endregion
  
  #region GEM PACK
  /// <summary>
  /// Both the panel and the tooltip get the same formatted text built from the pack's Value.
  /// </summary>
  public void InspectGemPack(ShopProduct gemPack, Transform target) {
    InitInspectMisc();
    _txtMiscTitle.text = gemPack.Name;
    _txtMiscContent.text = string.Format(Configs.TextGemPackInspectorFormat, gemPack.Value);
    TooltipPanel.ShowTooltip(gemPack.Name, string.Format(Configs.TextGemPackInspectorFormat, gemPack.Value), target, null);
  }
  #endregion
  
  #region COIN PACK
  public void InspectCoinPack(ShopProduct coinPack, Transform target) {
    InitInspectMisc();
    _txtMiscTitle.text = coinPack.Name;
    _txtMiscContent.text = string.Format(Configs.TextCoinPackInspectorFormat, coinPack.Value);
    TooltipPanel.ShowTooltip(coinPack.Name, string.Format(Configs.TextCoinPackInspectorFormat, coinPack.Value), target, null);
  }
  #endregion
  
  #region STAR PACK
  /// <summary>
  /// Uses the singular text when Value is exactly 1. Any other value, 0 included, goes through the
  /// plural format; for example, 3 gives the plural format filled with 3.
  /// </summary>
  public void InspectStarPack(ShopProduct starPack, Transform target) {
    InitInspectMisc();
    _txtMiscTitle.text = starPack.Name;
    string content = string.Empty;
    if (starPack.Value == 1) {
      content = Configs.TextStarPackInspectorSingular;
    } else {
      content = string.Format(Configs.TextStarPackInspectorPluralFormat, starPack.Value);
    }
    _txtMiscContent.text = content;
    TooltipPanel.ShowTooltip(starPack.Name, content, target, null);
  }
  #endregion
  
  #region OTHER
  /// <summary>
  /// Shows caller-supplied text with no stat row.
  /// </summary>
  public void InspectMisc(string title, string content, Transform target) {
    InitInspectMisc();
    _txtMiscTitle.text = title;
    _txtMiscContent.text = content;
    TooltipPanel.ShowTooltip(title, content, target, null);
  }
  #endregion
  
  #endregion
  
  #region SKILL
  
  /// <summary>
  /// The combo count per special skill level, read at index level minus 1 and clamped to the last
  /// entry. Level 1 gives 1, level 4 gives 4, and level 5 or higher gives the final 1.
  /// </summary>
  public static int[] SpecialSkillCombo = new int[] { 1, 2, 3, 4, 1 };
  
  private static readonly string LevelFormat = "LEVEL {0}";
  private static readonly string LevelLockedFormat = "REQ LEVEL {0}";
  private static readonly string LevelUnlocked = "UNLOCKED";
  
  /// <summary>
  /// The level is clamped to at least 0. For a player with a HeroConfig, the level is forced to the
  /// skill's maximum, the next-level preview is turned off, and the requirement is set to 1, so the
  /// caption shows the maximum level.
  /// </summary>
  public void InspectSkill(SkillType skill, int level, bool previewNextLevel = true) {
    if (level < 0) {
      level = 0;
    }
    
    HeroConfig heroConfig = SingletonScriptableObject<ShopConfig>.Instance.CostumeConfig.GetHeroConfig(GamePrefs.PlayerType);
    int levelReq = SingletonScriptableObject<ShopConfig>.Instance.SkillConfig.GetSkillData(skill).UnlockLevel;
    
    if (heroConfig != null) {
      level = skill.GetMaxLevel();
      previewNextLevel = false;
      levelReq = 1;
    }
    
    // Other views are hidden first, and then this view's old rows are detached before the header
    // and rows are rebuilt.
    ClearInspector();
    
    // INIT VALUE
    _skillRoot.gameObject.SetActive(true);
    _skillStatsRoot.SetActiveChildren(false);
    _skillStatsRoot.DetachChildren();
    
    // The caption and knobs are set before the skill rows. A SkillType with no case below gets
    // only this header.
    SetSkillLevel(level, skill.GetMaxLevel(), levelReq, previewNextLevel);
    
    switch (skill) {
      // GROUND ATTACK
      case SkillType.GroundAttack:
        if (heroConfig != null) {
          InspectGroundAttack(heroConfig);
        }
        else {
          InspectGroundAttack(level, previewNextLevel);
        }
        break;
      
      // AIR ATTACK
      case SkillType.AirAttack:
        if (heroConfig != null) {
          InspectAirAttack(heroConfig);
        }
        else {
          InspectAirAttack(level, previewNextLevel);
        }        
        break;
      
      // SPECIAL SKILL
      case SkillType.SpecialSkill:
        if (heroConfig != null) {
          InspectSpecialSkill(heroConfig);
        }
        else {
          InspectSpecialSkill(level, previewNextLevel);
        }
        break;
      
      // HOLD THROW
      case SkillType.HoldThrow:
        if (heroConfig != null) {
          InspectHoldThrow(heroConfig);
        }
        else {
          InspectHoldThrow(level, previewNextLevel);
        }
        break;
      
      // GUN
      case SkillType.Shooting:  
        if (heroConfig != null) {
          InspectShooting(heroConfig);
        }
        else {
          InspectShooting(level, previewNextLevel);
        }        
        break;
      
      // DOUBLE JUMP
      case SkillType.DoubleJump:
        if (heroConfig != null) {
          InspectDoubleJump(heroConfig);
        }
        else {
          InspectDoubleJump(level, previewNextLevel);
        }
        break;
      
      // RUN ATTACK
      case SkillType.RunAttack:
        if (heroConfig != null) {
          InspectRunAttack(heroConfig);
        }
        else {
          InspectRunAttack(level, previewNextLevel);
        }
        break;
      
      // SHIELD === SPECIAL CASE (CONSTANT)
      case SkillType.HoldAction:
        InspectShield();
        break;
    }
    
    // The state is recorded only after every row is built.
    _currentState = State.Skill;
  }
  
  // GROUND ATTACK
  private void InspectGroundAttack(int groundLevel, bool previewNextLevel) {
    PlayerLevelData levelData = SingletonScriptableObject<PlayerLevelConfig>.Instance.GetLevelData(GamePrefs.PlayerLevel);
    
    int currentMaxHit = Configs.GetGroundAttackMaxHit(groundLevel);
    int nextMaxHit = Configs.GetGroundAttackMaxHit(groundLevel + 1);
    
    int defaultGroundAttackDamage = levelData.Damage;
    BulletData[] currentGroundAttackData = SingletonScriptableObject<PlayerBulletConfig>.Instance.GetGroundAttackData(groundLevel);
    BulletData[] nextGroundAttackData = SingletonScriptableObject<PlayerBulletConfig>.Instance.GetGroundAttackData(groundLevel + 1);
    
    // Critical is the base Damage times the DamageFactor of the last hit, truncated by the int
    // cast. For example, Damage 100 with a factor of 1.55 gives 155.
    int currentGroundAttack = (int)(levelData.Damage * currentGroundAttackData[currentGroundAttackData.Length - 1].DamageFactor);
    int nextGroundAttack = (int)(levelData.Damage * nextGroundAttackData[nextGroundAttackData.Length - 1].DamageFactor);
    
    if (previewNextLevel) {
      // The base Damage does not depend on the ground attack level, so its preview delta is fixed
      // at 0.
      GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Damage, defaultGroundAttackDamage, 0);
      GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Critical, (int)(levelData.Damage * currentGroundAttackData[currentGroundAttackData.Length - 1].DamageFactor), nextGroundAttack - currentGroundAttack);
      GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Combo, currentMaxHit, nextMaxHit - currentMaxHit);
    }
    else {
      GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Damage, defaultGroundAttackDamage);
      GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Critical, (int)(levelData.Damage * currentGroundAttackData[currentGroundAttackData.Length - 1].DamageFactor));
      GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Combo, currentMaxHit);
    }    
  }
  
  // AIR ATTACK
  private void InspectAirAttack(int airLevel, bool previewNextLevel) {
    PlayerLevelData levelData = SingletonScriptableObject<PlayerLevelConfig>.Instance.GetLevelData(GamePrefs.PlayerLevel);
    
    BulletData[] currentAirAttackData = SingletonScriptableObject<PlayerBulletConfig>.Instance.GetAirAttackData(airLevel);
    BulletData[] nextAirAttackData = SingletonScriptableObject<PlayerBulletConfig>.Instance.GetAirAttackData(airLevel + 1);
    
    int defaultAirAttackDamage = (int)(levelData.Damage * currentAirAttackData[0].DamageFactor);
    int nextAirAttackDamage = (int)(levelData.Damage * nextAirAttackData[0].DamageFactor);
    
    int currentCritical = (int)(levelData.Damage * currentAirAttackData[currentAirAttackData.Length - 1].DamageFactor);
    int nextCritical = (int)(levelData.Damage * nextAirAttackData[nextAirAttackData.Length - 1].DamageFactor);
    
    if (previewNextLevel) {
      GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Damage, defaultAirAttackDamage, nextAirAttackDamage - defaultAirAttackDamage);
      GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Critical, currentCritical, nextCritical - currentCritical);
      GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Combo, currentAirAttackData.Length, nextAirAttackData.Length - currentAirAttackData.Length);
    }
    else {
      GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Damage, defaultAirAttackDamage);
      GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Critical, currentCritical);
      GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Combo, currentAirAttackData.Length);
    }
  }
  
  // SPECIAL SKILL
  private void InspectSpecialSkill(int specialLevel, bool previewNextLevel) {
    int currentDamage = SingletonScriptableObject<PlayerBulletConfig>.Instance.GetDamage(PlayerBulletType.SpecialSkill, specialLevel);
    int nextDamage = SingletonScriptableObject<PlayerBulletConfig>.Instance.GetDamage(PlayerBulletType.SpecialSkill, specialLevel + 1);
    GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Damage, currentDamage, nextDamage - currentDamage);    
    
    // Level 0 has no combo yet, so the current value is 0 and the next value is the first entry.
    // Level 2 gives a current value of 2 and a next value of 3.
    int currentCombo = specialLevel <= 0 ? 0 : SpecialSkillCombo[Mathf.Clamp(specialLevel - 1, 0, SpecialSkillCombo.Length - 1)];
    int nextCombo = specialLevel <= 0 ? SpecialSkillCombo[0] : SpecialSkillCombo[Mathf.Clamp(specialLevel, 0, SpecialSkillCombo.Length - 1)];
    if (previewNextLevel) {
      // At level 4 the next value wraps to 1, which is lower than 4, so the row shows Clear
      // instead of a delta. The Clear row is marked true only while the skill is below its maximum
      // level.
      if (nextCombo >= currentCombo && !SkillType.SpecialSkill.IsMaxLevel()) {
        GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Combo, currentCombo, nextCombo - currentCombo);
      }
      else {
        GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Combo, "Clear", !SkillType.SpecialSkill.IsMaxLevel());
      }
    }
    else {
      // At the maximum level the combo count is replaced by an unmarked Clear row.
      if (!SkillType.SpecialSkill.IsMaxLevel()) {
        GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Combo, currentCombo);
      }
      else {
        GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Combo, "Clear", false);
      }
    }
  }
  
  // HOLD THROW
  private void InspectHoldThrow(int throwLevel, bool previewNextLevel) {
    int currentDamage = SingletonScriptableObject<PlayerBulletConfig>.Instance.GetDamage(PlayerBulletType.HoldAndThrow, throwLevel);
    int nextDamage = SingletonScriptableObject<PlayerBulletConfig>.Instance.GetDamage(PlayerBulletType.HoldAndThrow, throwLevel + 1);
    
    if (previewNextLevel) {
      GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Damage, currentDamage, nextDamage - currentDamage);
    }
    else {
      GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Damage, currentDamage);
    }
  }
  
  // DOUBLE JUMP
  private void InspectDoubleJump(int jumpLevel, bool previewNextLevel) {
    int currentDamage = SingletonScriptableObject<PlayerBulletConfig>.Instance.GetDamage(PlayerBulletType.DoubleJump, jumpLevel);
    int nextDamage = SingletonScriptableObject<PlayerBulletConfig>.Instance.GetDamage(PlayerBulletType.DoubleJump, jumpLevel + 1);
    
    bool isCurrentOn = jumpLevel > 0;
    bool isNextOn = true;
    
    if (previewNextLevel) {
      GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Damage, currentDamage, nextDamage - currentDamage);
      GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.DoubleJump, isCurrentOn || isNextOn ? "On" : "Off", !isCurrentOn && isNextOn);
    }
    else {
      GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Damage, currentDamage);
      GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.DoubleJump, isCurrentOn ? "On" : "Off", false);
    }
  }
  
  // SHOOTING
  private void InspectShooting(int shootingLevel, bool previewNextLevel) {
    bool isNextOn = true;
    
    GunData currentGunData = SingletonScriptableObject<PlayerConfig>.Instance.GetGunData(shootingLevel);
    GunData nextGunData = SingletonScriptableObject<PlayerConfig>.Instance.GetGunData(shootingLevel + 1);    
    
    int currentDamage = currentGunData == null ? 0 : currentGunData.NormalBullet.Damage;
    int nextDamage = nextGunData == null ? 0 : nextGunData.NormalBullet.Damage;
    
    int currentAmmo = currentGunData == null ? 0 : currentGunData.Ammo;
    int nextAmmo = nextGunData == null ? 0 : nextGunData.Ammo;
    
    bool isCurrentAutomatic = currentGunData == null ? false : currentGunData.Automatic;
    bool isNextAutomatic = nextGunData == null ? false : nextGunData.Automatic;
    
    bool isCurrentPiercing = currentGunData == null ? false : currentGunData.NormalBullet.PassThrough;
    bool isNextPiercing = nextGunData == null ? false : nextGunData.NormalBullet.PassThrough;
    
    if (previewNextLevel) {
      GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Damage, currentDamage, nextDamage - currentDamage);
      // Because == binds tighter than &&, the mark means "not automatic now and automatic at the
      // next level". Piercing below follows the same rule.
      GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Auto, isCurrentAutomatic || isNextAutomatic ? "On" : "Off", !isCurrentAutomatic && isNextAutomatic == isNextOn);
      GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Ammo, currentAmmo, nextAmmo - currentAmmo);
      GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Piercing, isCurrentPiercing || isNextPiercing ? "On" : "Off", !isCurrentPiercing && isNextPiercing == isNextOn);
    }
    else {
      GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Damage, currentDamage);
      GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Auto, isCurrentAutomatic ? "On" : "Off", false);
      GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Ammo, currentAmmo);
      GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Piercing, isCurrentPiercing ? "On" : "Off", false);
    }
  }
  
  // RUN ATTACK
  private void InspectRunAttack(int runAttackLevel, bool previewNextLevel) {
    int currentDamage = SingletonScriptableObject<PlayerConfig>.Instance.GetRunAttackData(runAttackLevel) == null ? 0 : SingletonScriptableObject<PlayerConfig>.Instance.GetRunAttackData(runAttackLevel).Damage;
    int nextDamage = SingletonScriptableObject<PlayerConfig>.Instance.GetRunAttackData(runAttackLevel + 1) == null ? 0 : SingletonScriptableObject<PlayerConfig>.Instance.GetRunAttackData(runAttackLevel + 1).Damage;
    
    bool isCurrentOn = runAttackLevel > 0;
    bool isNextOn = true;
    
    if (previewNextLevel) {
      GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Damage, currentDamage, nextDamage - currentDamage);
      // As with double jump, the preview reads On and is marked only when the current level is 0.
      GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Run, isCurrentOn || isNextOn ? "On" : "Off", !isCurrentOn && isNextOn);
    }
    else {
      GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Damage, currentDamage);
      GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Run, isCurrentOn ? "On" : "Off", false);
    }
  }
  
  // GROUND ATTACK
  private void InspectGroundAttack(HeroConfig config) {
    GroundAttackHit[] groundAttackConfig = config.GroundAttackHits;
    int maxComboHit = groundAttackConfig.Length;
    int damage = groundAttackConfig[0].Damage;
    int critical = groundAttackConfig.Last().Damage;
    
    GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Damage, damage);
    GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Critical, critical);
    GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Combo, maxComboHit);
  }
  
  // AIR ATTACK
  private void InspectAirAttack(HeroConfig config) {
    AirAttackHit[] airAttackConfig = config.AirAttackHits;
    int damage = airAttackConfig[0].Damage;
    int critical = airAttackConfig.Last().Damage;
    int combo = airAttackConfig.Length;
    
    GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Damage, damage);
    GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Critical, critical);
    GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Combo, combo);
  }
  
  // SPECIAL SKILLS
  private void InspectSpecialSkill(HeroConfig config) {
    int damage = 0;
    if (GamePrefs.PlayerType == PlayerType.Dlex) {
      DlexSkillData skillData = ((DlexConfig) config).SkillData;
      damage = skillData.Damage;
    }
    else if (GamePrefs.PlayerType == PlayerType.Clex) {
      ClexSkillData skillData = ((ClexConfig) config).SkillData;
      damage = skillData.Damage;
    }
    
    GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Damage, damage);
    GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Combo, "Clear", false);
  }
  
  // HOLD THROW
  private void InspectHoldThrow(HeroConfig config) {
    int damage = config.ThrowData.Damage;
    GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Damage, damage);
  }
  
  // DOUBLE JUMP
  private void InspectDoubleJump(HeroConfig config) {
    int damage = config.DoubleJumpAttackData.Damage;
    bool isNextOn = true;
    
    GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Damage, damage);
    GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.DoubleJump, isNextOn ? "On" : "Off", false);
  }
  
  // SHOOTING
  private void InspectShooting(HeroConfig config) {
    GunData gunData = config.GunData;
    int damage = gunData.NormalBullet.BulletPrefab == null ? gunData.SpecialBullet.Damage : gunData.NormalBullet.Damage;
    int ammo = gunData.Ammo;
    bool isAutomatic = gunData.Automatic;
    bool isPiercing = gunData.NormalBullet.BulletPrefab == null ? gunData.SpecialBullet.PassThrough : gunData.NormalBullet.PassThrough;
    
    GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Damage, damage);
    GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Auto, isAutomatic ? "On" : "Off", false);
    GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Ammo, ammo);
    GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Piercing, isPiercing ? "On" : "Off", false);
  }
  
  // RUN ATTACK
  private void InspectRunAttack(HeroConfig config) {
    int damage = config.RunAttackData.Damage;
    bool isNextOn = true;
    
    GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Damage, damage);
    GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Run, isNextOn ? "On" : "Off", false);
  }
  
  // SHIELD
  private void InspectShield() {
    GetInspectorStats(_skillStatsRoot).Construct(ShopInspectorStatsType.Shield, "On", false);
  }
  
  // SKILL LEVEL KNOB
  private void InitSkillLevel() {
    _levelKnobPool = new BasePool(SingletonScriptableObject<PrefabFactory>.Instance.ShopLevelKnob, 0);
  }
  
  /// <summary>
  /// Each call adds one knob under the knob root.
  /// </summary>
  private GameObject GetSkillLevelKnob() {
    return _levelKnobPool.GetObjectRelative(_skillLevelKnobRoot);
  }
  
  /// <summary>
  /// The caption is open when there is no requirement (0 or less) or when the player's level meets
  /// it. An open skill at level 0 reads UNLOCKED; otherwise it shows LEVEL followed by the number.
  /// A closed skill shows the required level.
  /// </summary>
  private void SetSkillLevel(int currentLevel, int maxLevel, int levelReq, bool previewNextLevel) {
    if (levelReq <= 0 || GamePrefs.PlayerLevel >= levelReq) {
      if (currentLevel == 0) {
        _txtSkillLevel.text = LevelUnlocked;
      }
      else {
        _txtSkillLevel.text = string.Format(LevelFormat, currentLevel);
      }
    }
    else {
      _txtSkillLevel.text = string.Format(LevelLockedFormat, levelReq);
    }
    
    // sections
    _skillLevelKnobRoot.SetActiveChildren(false);
    // One knob is drawn per possible level. For a current level of 2, a maximum of 5 and preview
    // on, the knobs read full, full, new, empty, empty.
    for (int i = 0; i < maxLevel; i++) {
      var img = GetSkillLevelKnob().GetComponent<Image>();
      if (i < currentLevel) {
        img.sprite = SingletonScriptableObject<SpriteFactory>.Instance.LevelKnobFull;
      }
      else if (i == currentLevel && previewNextLevel) {
        img.sprite = SingletonScriptableObject<SpriteFactory>.Instance.LevelKnobNew;
      }
      else {
        img.sprite = SingletonScriptableObject<SpriteFactory>.Instance.LevelKnobEmpty;
      }
      // Sets the knob's position among its siblings to its level index, so the knobs appear in
      // level order.
      img.transform.SetSiblingIndex(i);
    }
  }
  
  /// <summary>
  /// Hides every knob and shows only the required level in the caption.
  /// </summary>
  private void SetLevelLockedInspector(int levelReq) {
    _skillLevelKnobRoot.SetActiveChildren(false);
    _txtSkillLevel.text = string.Format(LevelLockedFormat, levelReq);
  }
  
  #endregion
  
  /// <summary>
  /// None is the value the field holds until Init first sets a view.
  /// </summary>
  private enum State {
    None,
    Character,
    Costume,
    Misc,
    Skill,
  }
}
