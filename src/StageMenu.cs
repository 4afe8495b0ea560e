/*
 * Drives the pre-stage popup for one zone and stage. Construct reads the stage's star count and
 * any saved checkpoint, then InitUI rebuilds the panel, booster toggles, player stat bars, stage
 * info items and bottom buttons from that state. Whether a checkpoint exists splits most
 * behaviour: with one, the saved boosters and stats are shown and continuing may cost coins or a
 * rewarded video; without one, boosters can be toggled and a mission-aware item summary is listed.
 * The bottom button row is detached in Awake and slid in and out by one reusable tween, and the
 * button handlers end in ContinueGame, which starts the stage through StageSelection.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StageMenu : PopupBehaviour
{
    [Header("Boosters")]
    [SerializeField]
    private Transform _boosterButtonRoot;
    [SerializeField]
    private GameObject _boosterRoot;
    [SerializeField]
    private GameObject[] _boosterIcons;
    /// <summary>
    /// One button per Booster value, indexed by the enum's integer value; rebuilt on every
    /// InitBooster call.
    /// </summary>
    private BoosterButton[] _boosterButtons;
    private readonly float PreviewSize = 150f;
    /// <summary>
    /// Distance the bottom row is pushed down in Awake and raised back by the show tween.
    /// </summary>
    private readonly float HideHeight = 300f;
    private readonly float ShowDuration = 0.3f;

    #region UI
    [Header("Stage Menu UI")]
    [SerializeField]
    private Transform _playerPreviewRoot;
    [SerializeField]
    private GameObject[] _stars;
    [SerializeField]
    private GameObject _checkpointRoot;
    [SerializeField]
    private Text _txtStage;
    [SerializeField]
    private Transform _rootBooster;
    [SerializeField]
    private GameObject _beginItemPanel;
    [SerializeField]
    private RectTransform _checkpointPanel;

    [Header("Bottom UI")]
    [SerializeField]
    private Transform _rootBottom;

    [SerializeField]
    private Button _btnRestart;
    [SerializeField]
    private Button _btnContinue;
    [SerializeField]
    private Button _btnContinueAds;
    [SerializeField]
    private Button _btnContinuePurchase;
    [SerializeField]
    private Button _btnClose;
    [SerializeField]
    private Text _txtContinuePrice;

    #endregion

    #region Database
    private int _zone;
    private int _stage;

    private readonly string StageStringFormat = "Stage {0}-{1}";

    private int _continuePrice;

    #endregion

    [Header("Stage Info")]
    [SerializeField]
    private Transform _stageInfoContainer;

    /// <summary>
    /// Panel height as authored, read in Awake so InitUI can set an absolute height each time
    /// instead of growing it on repeated Construct calls.
    /// </summary>
    private float _startCheckpointPanelHeight;
    /// <summary>
    /// Built once in InitBottomButtons with auto-kill off, so it can be replayed forward and
    /// backward; killed in OnDestroy.
    /// </summary>
    private Tween _bottomTween;
    /// <summary>
    /// Null when the stage has no saved checkpoint; IsCheckpoint tests exactly this.
    /// </summary>
    private CheckpointData _checkpointData;
    /// <summary>
    /// Set only when the current mission has a UseBooster target; shown once GameManager reports a
    /// booster equipped.
    /// </summary>
    private GameObject _infoBoosterItem;
    [SerializeField]
    private PlayerProgressBar _hpBar;
    [SerializeField]
    private PlayerProgressBar _shieldBar;
    [SerializeField]
    private PlayerProgressBar _manaBar;
    [SerializeField]
    private PlayerProgressBar _extraManaBar;
    [SerializeField]
    private Animator _manaBarAnimator;
    [SerializeField]
    private GameObject _shieldBarCover;
    [SerializeField]
    private GameObject _extraManaCover;

    [SerializeField]
    private GameObject _ammoRoot;
    private readonly string AmmoStringFormat = "x{0}";
    /// <summary>
    /// Destroys existing buttons first so repeated Construct calls don't stack them, then creates
    /// one per booster type, each forwarding its toggle to OnToggleBooster.
    /// </summary>
    private void InitBooster()
    {
        _boosterButtonRoot.DestroyChildren();
        _boosterButtons = new BoosterButton[BoosterHelper.NumBooster];
        for (int i = 0; i < BoosterHelper.NumBooster; i++)
        {
            // Declared inside the loop, so each callback closure keeps its own booster type.
            var type = (Booster)i;
            var boosterButton = SingletonScriptableObject<PrefabFactory>.Instance.BoosterButton.Create(_boosterButtonRoot, false).GetComponent<BoosterButton>();
            _boosterButtons[i] = boosterButton;
            boosterButton.Init(type, (enabled) =>
            {
                OnToggleBooster(type, enabled);
            });
        }

        // Without a special skill the mana booster button is hidden, though its slot in the array
        // is still filled.
        if (!Player.SpecialSkillAvailable)
            _boosterButtons[(int)Booster.Mana].gameObject.SetActive(false);

        // A checkpoint run shows the boosters saved with the checkpoint; the toggle buttons are
        // hidden in InitUI. Otherwise none is on yet, as after a checkpoint reset.
        if (IsCheckpoint)
        {
            _boosterIcons[(int)Booster.Damage].SetActive(_checkpointData.BoosterDamage);
            _boosterIcons[(int)Booster.Mana].SetActive(_checkpointData.ExtraManaCount > 0);
            _boosterIcons[(int)Booster.Shield].SetActive(_checkpointData.ShieldCount > 0);
        }
        else
        {
            foreach (GameObject icon in _boosterIcons)
                icon.SetActive(false);
        }
    }

    /// <summary>
    /// Keeps the preview bar, the GameManager flag and the icon at the booster's index in step.
    /// Turning Shield on passes the full ShieldAmount, which SetShieldBar shows as a full bar; off
    /// passes 0 and hides it. Damage has no bar.
    /// </summary>
    private void OnToggleBooster(Booster type, bool enabled)
    {
        switch (type)
        {
            case Booster.Shield:
                SetShieldBar(enabled ? SingletonScriptableObject<BoosterConfig>.Instance.ShieldAmount : 0);
                GameManager.EnableBoosterShield = enabled;
                break;
            case Booster.Mana:
                SetExtraManaBar(enabled ? SingletonScriptableObject<BoosterConfig>.Instance.ManaAmount : 0);
                GameManager.EnableBoosterMana = enabled;
                break;
            case Booster.Damage:
                GameManager.EnableBoosterDamage = enabled;
                break;
        }
        _boosterIcons[(int)type].SetActive(enabled);
        // Null unless InitInfo added a UseBooster item.
        if (_infoBoosterItem != null)
            _infoBoosterItem.SetShow(GameManager.BoosterEquipped);
    }

    private bool IsCheckpoint => _checkpointData != null;

    protected override void Awake()
    {
        // Read before InitUI first resizes the panel, so it holds the authored height.
        _startCheckpointPanelHeight = _checkpointPanel.sizeDelta.y;
        // Booster flags are cleared before the UI is built, so a newly opened menu starts with
        // none on.
        GameManager.ResetBoosters();
        var pcPreview = SingletonScriptableObject<PrefabFactory>.Instance.PreviewCharacters(GamePrefs.PlayerType).Create(_playerPreviewRoot, false);
        pcPreview.transform.SetScaleXY(PreviewSize);
        var playerSkin = pcPreview.GetComponent<PlayerSkinComponent>();
        if (playerSkin != null)
        {
            playerSkin.ApplyHatSkin(GamePrefs.PlayerHatIndex);
            playerSkin.ApplyShirtSkin(GamePrefs.PlayerShirtIndex);
        }

        _btnRestart.onClick.AddListener(OnClickRestart);
        _btnContinue.onClick.AddListener(OnClickContinue);
        _btnClose.onClick.AddListener(Close);
        _btnContinueAds.onClick.AddListener(OnClickContinueAds);
        _btnContinuePurchase.onClick.AddListener(OnClickContinuePurchase);

        // Lowers the bottom row by HideHeight and moves it under the popup's parent; the tween in
        // InitBottomButtons raises it by the same amount.
        _rootBottom.SetLocalPositionY(_rootBottom.localPosition.y - HideHeight);
        _rootBottom.SetParent(transform.parent);

        base.Awake();
    }

    /// <summary>
    /// Also called again by OnConfirmDelCheckpoint to rebuild the menu after a reset, so each Init
    /// step runs more than once per popup.
    /// </summary>
    public void Construct(int zone, int stage)
    {
        _txtStage.text = string.Format(StageStringFormat, zone, stage);
        _zone = zone;
        _stage = stage;
        // A null result switches InitUI to the toggle-booster layout.
        _checkpointData = StageDataManager.GetCurrentCheckpoint(_zone, _stage);

        InitUI();
    }

    void Update()
    {
        // Hides the character preview while PopupCount is above one and shows it again when it
        // drops back.
        if (PopupCount > 1)
            _playerPreviewRoot.gameObject.SetActive(false);
        else
            _playerPreviewRoot.gameObject.SetActive(true);
    }

    private void EnableStartItemUI(bool enable)
    {
        _beginItemPanel.SetActive(enable);
    }

    /// <summary>
    /// Sets _continuePrice before InitBottomButtons writes it into the price text, so the call
    /// order below matters.
    /// </summary>
    private void InitUI()
    {
        int starCount = StageDataManager.GetStageData(_zone, _stage).StarCount;
        _boosterRoot.SetActive(!IsCheckpoint);
        if (IsCheckpoint)
        {
            // The cost lookup uses the death count, one lower if a video was already watched for
            // this checkpoint: DieTime 3 with CheckpointAds set looks up 2.
            _continuePrice = SingletonScriptableObject<EconomicConfig>.Instance.GetCheckpointCost(_checkpointData.DieTime + (_checkpointData.CheckpointAds ? -1 : 0));

            // The checkpoint layout is 200 units taller than the authored height.
            _checkpointPanel.sizeDelta = new Vector2(_checkpointPanel.sizeDelta.x, _startCheckpointPanelHeight + 200f);
        }
        else
        {
            _checkpointPanel.sizeDelta = new Vector2(_checkpointPanel.sizeDelta.x, _startCheckpointPanelHeight);
            InitInfo(starCount);
        }
        _checkpointRoot.SetActive(IsCheckpoint);
        InitBooster();
        InitPlayerInfo();
        InitBottomButtons();
        EnableStartItemUI(false);
        SetStarUI(starCount);
    }

    private void InitBottomButtons()
    {
        if (IsCheckpoint)
        {
            // Free continue, no deaths yet, or an already paid checkpoint hide both paid options;
            // otherwise the video button shows until one video has been used, the price is written
            // and plain Continue is hidden so OnClickContinue routes to purchase.
            if (GamePrefs.FreeContinue || _checkpointData.DieTime == 0 || _checkpointData.Purchased)
            {
                _btnContinueAds.SetShow(false);
                _btnContinuePurchase.SetShow(false);
            }
            else
            {
                _btnContinueAds.SetShow(!_checkpointData.CheckpointAds);
                _txtContinuePrice.text = _continuePrice.ToString();
                _btnContinue.SetShow(false);
            }
        }
        else
        {
            // Without a checkpoint there is nothing to restart or pay for.
            _btnContinue.SetShow(true);
            _btnRestart.SetShow(false);
            _btnContinueAds.SetShow(false);
            _btnContinuePurchase.SetShow(false);
        }

        // Created only once, from the row's current lowered position; later calls reuse it.
        if (_bottomTween == null)
        {
            _bottomTween = _rootBottom.DOLocalMoveY(_rootBottom.localPosition.y + HideHeight, ShowDuration);
            _bottomTween.SetEase(Ease.OutBack).SetAutoKill(false).PlayForward();
        }
    }
    /// <summary>
    /// Expects at least three star objects; star i shows when i is below the count, so 2 stars
    /// lights indices 0 and 1.
    /// </summary>
    private void SetStarUI(int starCount)
    {
        for (int i = 0; i < 3; i++)
        {
            _stars[i].SetActive(i < starCount);
        }
    }

    private void OnClickRestart()
    {
        if (!_btnRestart.gameObject.activeInHierarchy)
            return;

        // Only opens a confirmation; OnConfirmDelCheckpoint does the reset.
        MessagePopup.CreateConfirmTextIcon(Configs.TextWarning, Configs.TextResetCheckpoint, SingletonScriptableObject<SpriteFactory>.Instance.DeleteCheckpoint, OnConfirmDelCheckpoint, true);
    }

    private void OnClickContinue()
    {
        // When plain Continue is hidden, the click goes to the purchase handler, which itself
        // returns if its button is hidden too.
        if (!_btnContinue.gameObject.activeInHierarchy)
        {
            OnClickContinuePurchase();
            return;
        }
        ContinueGame();
    }

    private void OnClickContinueAds()
    {
        if (!_btnContinueAds.gameObject.activeInHierarchy)
            return;

        // On reward, CheckpointAds is set before ContinueGame so it is saved along with Purchased;
        // the event logs a price of 0.
        AdsManager.ShowRewardedVideo(() =>
        {
            _checkpointData.CheckpointAds = true;
            ContinueGame();
            Manager.LogEventBuyCheckpoint(0);
        }, true);
    }

    private void OnClickContinuePurchase()
    {
        if (!_btnContinuePurchase.gameObject.activeInHierarchy)
            return;

        // Too few coins opens the coin popup for the full price and does nothing else, e.g. price
        // 50 with 30 coins. Otherwise the coins are taken before the stage starts.
        if (GamePrefs.Coin < _continuePrice)
        {
            Manager.ShowBuyCoinPopup(_continuePrice);
        }
        else
        {
            Manager.AddCoinDirect(-_continuePrice);
            Manager.LogEventBuyCheckpoint(_continuePrice);
            ContinueGame();
        }
    }

    private void OnConfirmDelCheckpoint(bool isYes)
    {
        if (isYes)
        {
            // After the reset, Construct re-reads the checkpoint and rebuilds the whole menu.
            StageDataManager.ResetCheckpoint();
            StageSelection.Instance.ZoneButtons.ReInitStageButton(_zone, _stage);
            Construct(_zone, _stage);
        }
        // The bottom row is played forward whatever the answer.
        EnableBottomButtons(true);
    }

    private void ContinueGame()
    {
        // The saved checkpoint, which may belong to another stage; a Stage of -1 skips the
        // overwrite prompt below.
        var cpData = StageDataManager.GetCheckpoint();

        if (_checkpointData != null)
        {
            // Marks this stage's checkpoint paid and saves it, so InitBottomButtons hides the paid
            // options next time.
            _checkpointData.Purchased = true;
            StageDataManager.SaveCheckpoint();
        }

        else
        {
            // Starting fresh while another stage holds a checkpoint asks first; on yes the stage
            // starts and the saved checkpoint is reset. The return keeps the stage from starting
            // before an answer.
            if (cpData.Stage != -1)
            {
                MessagePopup.CreateConfirmTextIcon(Configs.TextWarning, string.Format(Configs.TextOverwriteCheckpointDataFormat, cpData.Zone, cpData.Stage), SingletonScriptableObject<SpriteFactory>.Instance.DeleteCheckpoint, (isConfirm) =>
                {
                    if (isConfirm)
                    {
                        StageSelection.Instance.EnableUI(false);
                        StageSelection.PlayStage(_zone, _stage);
                        StageDataManager.ResetCheckpoint();
                    }
                }, true);
                return;
            }
        }
        StageSelection.Instance.EnableUI(false);
        StageSelection.PlayStage(_zone, _stage);
    }

    public override void Close()
    {
        // The row is slid out only when no transition sequence is already playing.
        if (!_transitionSequence.IsPlaying())
        {
            EnableBottomButtons(false);
        }
        base.Close();
    }

    /// <summary>
    /// Replays the shared tween, so InitBottomButtons must have created it first.
    /// </summary>
    private void EnableBottomButtons(bool enable)
    {
        if (enable)
            _bottomTween.PlayForward();
        else
            _bottomTween.PlayBackwards();
    }

    public static StageMenu Construct(Transform parent, int zone, int stage)
    {
        // When PopupHelper.Open yields no menu, nothing is constructed and null is returned.
        var stageMenu = PopupHelper.Open<StageMenu>(SingletonScriptableObject<PrefabFactory>.Instance.StageMenu, parent);
        if (stageMenu != null)
        {
            stageMenu.Construct(zone, stage);
        }
        return stageMenu;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // The bottom row was reparented in Awake so it is not destroyed with the popup; it and its
        // non-auto-killed tween are removed here.
        if (_bottomTween != null)
            _bottomTween.Kill();
        Destroy(_rootBottom.gameObject);
    }

    public override void OnUpdateKey()
    {
        if (KeyManager.BackPressed)
        {
            Close();
        }
    }

    /// <summary>
    /// Adds gem and coin counts whenever stage info exists, then at most one item for the current
    /// mission. numMissionTarget is what is still needed: Total 10, Count 4 gives 6, and against 8
    /// coins the coin text color is set with true. Negative counts from StageInfo skip the item.
    /// </summary>
    private void InitInfo(int starCount)
    {
        StageInfo info = StageInfo.Get(_zone, _stage);
        if (info == null) return;

        int numGem = info.GetItemCount(ItemType.Gem);
        var gemInfo = AddStageInfoItem(SingletonScriptableObject<SpriteFactory>.Instance.IconGem, numGem);

        int numCoin = info.GetItemCount(ItemType.Coin);
        var coinInfo = AddStageInfoItem(SingletonScriptableObject<SpriteFactory>.Instance.IconCoinStageMenu, numCoin);

        Mission mission = MissionManager.CurrentMission;

        if (mission == null) return;

        MissionAction currentAction = mission.Action;
        int missionId = mission.TargetId;
        int numMissionTarget = mission.Total - mission.Count;

        if (currentAction == MissionAction.Defeat)
        {
            EnemyType enemyType = missionId.ToDefeatTarget().ToEnemyType();
            int count = info.GetEnemyCount(enemyType);

            if (count >= 0)
                AddStageInfoItem(currentAction, missionId, numMissionTarget, count);
        }
        else if (currentAction == MissionAction.Collect)
        {
            CollectionTarget target = missionId.ToCollectionTarget();

            if (target == CollectionTarget.Coin)
            {
                coinInfo.SetTextColor(numMissionTarget <= numCoin);
            }
            else if (target == CollectionTarget.Gem)
            {
                gemInfo.SetTextColor(numMissionTarget <= numGem);
            }
            else if (target == CollectionTarget.Star)
            {
                // Stars still winnable: with 1 star earned, 2 remain.
                int numStarLeft = 3 - starCount;
                if (numStarLeft >= 0)
                    AddStageInfoItem(currentAction, missionId, numMissionTarget, numStarLeft);
            }
            else
            {
                ItemType itemType = target.ToItemType();
                int count = info.GetItemCount(itemType);
                if (count >= 0)
                    AddStageInfoItem(currentAction, missionId, numMissionTarget, count);
            }
        }
        else if (currentAction == MissionAction.Skill)
        {
            SkillTarget target = missionId.ToSkillTarget();
            SkillType skillType = target.ToSkillType();
            int level = skillType.GetLevel();
            if (level > 0)
            {
                // Shown only when the skill has a level; -1 makes AddStageInfoItem skip the color.
                AddStageInfoItem(currentAction, missionId, numMissionTarget, -1);
            }
        }
        else if (currentAction == MissionAction.Discover)
        {
            DiscoveryTarget target = missionId.ToDiscoveryTarget();
            if (target == DiscoveryTarget.SecretArea)
            {
                int count = info.SecretAreaCount;
                if (count >= 0)
                    AddStageInfoItem(currentAction, missionId, numMissionTarget, count);
            }
            else if (target == DiscoveryTarget.SecretItem)
            {
                int count = info.SecretItemCount;
                if (count >= 0)
                    AddStageInfoItem(currentAction, missionId, numMissionTarget, count);
            }
        }
        else if (currentAction == MissionAction.Misc)
        {
            MiscTarget target = missionId.ToMiscTarget();
            if (target == MiscTarget.UseBooster)
            {
                // Added hidden; OnToggleBooster shows it when a booster is equipped.
                var item = AddStageInfoItem(currentAction, missionId, numMissionTarget, 1);
                _infoBoosterItem = item.gameObject;
                _infoBoosterItem.SetShow(false);
            }
            else if (target == MiscTarget.HitCheckpoint)
            {
                int count = info.CheckpointCount;
                if (count >= 0)
                    AddStageInfoItem(currentAction, missionId, numMissionTarget, count);
            }
        }
    }

    /// <summary>
    /// The text color compares the remaining target against the stage's supply; skipped for
    /// negative counts.
    /// </summary>
    private StageInfoItem AddStageInfoItem(MissionAction missionAction, int targetId, int targetCount, int itemCount)
    {
        Sprite spr = SingletonScriptableObject<MissionSpriteFactory>.Instance.GetMiniIcon(missionAction, targetId);
        var item = AddStageInfoItem(spr, itemCount);
        if (itemCount >= 0)
            item.SetTextColor(targetCount <= itemCount);

        return item;
    }
    private StageInfoItem AddStageInfoItem(Sprite icon, int count)
    {
        GameObject go = SingletonScriptableObject<PrefabFactory>.Instance.StageInfoItem.Create(_stageInfoContainer);
        StageInfoItem mapInfo = go.GetComponent<StageInfoItem>();
        mapInfo.Construct(icon, count);
        return mapInfo;
    }

    private void InitPlayerInfo()
    {
        // Non-hero player types take their stats from PCInfo, heroes from their costume config.
        var pcType = GamePrefs.PlayerType;
        bool isSpecial = !pcType.IsHero();
        var mana = isSpecial ? PCInfo.Mana : SingletonScriptableObject<ShopConfig>.Instance.CostumeConfig.GetHeroConfig(pcType).Mana;
        var hp = isSpecial ? PCInfo.HP : SingletonScriptableObject<ShopConfig>.Instance.CostumeConfig.GetHeroConfig(pcType).Hp;
        var ammo = isSpecial ? PCInfo.Ammo : SingletonScriptableObject<ShopConfig>.Instance.CostumeConfig.GetHeroConfig(pcType).GunData.Ammo;
        // The mana bar group is hidden when the type has no mana.
        _manaBar.transform.parent.gameObject.SetActive(mana > 0);

        // The mana bar animation runs only while ManaUnlocked is false; the flag is then stored,
        // so later opens keep the animator off.
        if (!GamePrefs.ManaUnlocked)
        {
            _manaBarAnimator.enabled = true;
            _manaBarAnimator.Rebind();
            GamePrefs.ManaUnlocked = true;
        }
        else
        {
            _manaBarAnimator.enabled = false;
        }

        if (IsCheckpoint)
        {
            // Checkpoint values are derived from the saved data and each stat's maximum; shield
            // and extra mana bars change only when their count is above zero.
            SetHPBar(_checkpointData.GetHP(hp));
            SetManaBar(_checkpointData.GetMana(mana));
            if (_checkpointData.ShieldCount > 0)
                SetShieldBar(_checkpointData.ShieldCount);
            if (_checkpointData.ExtraManaCount > 0)
                SetExtraManaBar(_checkpointData.ExtraManaCount);

            var infoAmmo = _checkpointData.GetAmmo(ammo);
            _ammoRoot.SetActive(infoAmmo > 0);
            // Ammo text reads x plus the count, e.g. x12; the lookup includes inactive children.
            _ammoRoot.GetComponentInChildren<Text>(true).text = string.Format(AmmoStringFormat, infoAmmo);
        }
        else
        {
            // Clears any booster bars before showing full base stats.
            SetShieldBar(0);
            SetExtraManaBar(0);

            SetHPBar(hp);
            SetManaBar(mana);

            _ammoRoot.SetActive(false);
        }
    }

    private void SetHPBar(int count)
    {
        // Fill is a fraction of PCInfo.HP: 3 with a PCInfo.HP of 6 fills half.
        _hpBar.Construct(count / (float)PCInfo.HP);
    }

    private void SetManaBar(int count)
    {
        _manaBar.Construct(count / (float)PCInfo.Mana);
    }

    private void SetShieldBar(int count)
    {
        // A count of 0 hides bar and cover; otherwise fill is count over ShieldAmount, so a
        // toggled-on booster fills it.
        _shieldBar.gameObject.SetActive(count > 0);
        _shieldBarCover.gameObject.SetActive(count > 0);
        _shieldBar.Construct(count / (float)SingletonScriptableObject<BoosterConfig>.Instance.ShieldAmount);
    }

    private void SetExtraManaBar(int count)
    {
        _extraManaBar.gameObject.SetActive(count > 0);
        _extraManaCover.gameObject.SetActive(count > 0);
        // Same rule as the shield bar, against ManaAmount.
        _extraManaBar.Construct(count / (float)SingletonScriptableObject<BoosterConfig>.Instance.ManaAmount);
    }
}
