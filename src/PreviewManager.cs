using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

using Cydavia.Entity;
using Cydavia.Entity.PC;

using System.Collections.Generic;

/// <summary>
/// Per-skill flags such as _doubleJumpAttack, _holdThrowSlide, _runAttackPunch and
/// _shootingPiercing are written by a Preview method before its tween builders run. The builders
/// and the callbacks they schedule read those fields, so a flag must be assigned before the
/// builders are called.
/// </summary>
public class PreviewManager : MonoBehaviour
{
    #region Preview Buttons

    /// <summary>
    /// Created in InitPreviewButtons during Awake, so no ConstructPreviewButton* call may run
    /// before Awake.
    /// </summary>
    private BasePool _previewButtonPool;
    /// <summary>
    /// Holds whichever button sequence was built last. Each ConstructPreviewButton* call replaces
    /// it, FinishInitActing joins it into the loop, and OnDestroyPreviewButtons kills it.
    /// </summary>
    private Sequence _buttonSequence;
    /// <summary>
    /// Only the most recent air-attack effect is kept here. It is destroyed on the backward half of
    /// each swing, or by the OnKill handler if the loop is killed mid-swing.
    /// </summary>
    private GameObject _airAttackEffect;
    /// <summary>
    /// Indexes AirAttackDamageEffects as _airAttackLevel - 1, so level 1 uses element 0.
    /// </summary>
    private int _airAttackLevel;
    /// <summary>
    /// Number of forward and back swings. The button, player and enemy builders each loop this many
    /// times, which keeps their timings in step.
    /// </summary>
    private int _airAttackTotalHit;

    /// <summary>
    /// Spawned bullets live under this root, so ClearBulletAndEffect can kill their tweens and
    /// destroy them in one pass.
    /// </summary>
    [SerializeField] private Transform _bulletRoot;
    /// <summary>
    /// Spawned effects are reparented here so that ClearBulletAndEffect removes every one of them.
    /// </summary>
    [SerializeField] private Transform _effectRoot;
    /// <summary>
    /// These wolf transforms are wrapped by PreviewEntity in Awake, and are also tweened directly
    /// by the enemy sequences.
    /// </summary>
    [SerializeField] private Transform _wolf1Transform;
    [SerializeField] private Transform _wolf2Transform;
    [SerializeField] private Transform _birdTransform;
    [SerializeField] private Transform _monkeyTransform;
    /// <summary>
    /// _actionButtonRoot parents the pooled preview buttons; EnablePreviewCharacter turns it off
    /// while a popup is open.
    /// </summary>
    [Space]
    [SerializeField] private Transform _actionButtonRoot;

    /// <summary>
    /// Builds the button pool from the PrefabFactory PreviewButton prefab; Awake calls it before
    /// any preview can be built.
    /// </summary>
    private void InitPreviewButtons()
    {
        _previewButtonPool = new BasePool(SingletonScriptableObject<PrefabFactory>.Instance.PreviewButton);
    }

    /// <summary>
    /// delays[i] is the wait before button i plays, so delays needs at least types.Length entries,
    /// and any extra entries are never read. For the double jump, delays {1, 0.5} make the first
    /// Jump button play at 1.0 s and the second at 1.5 s. The returned sequence is neither started
    /// nor looped here; FinishInitActing gives it the loop.
    /// </summary>
    private Sequence ConstructPreviewButtons(ControlButtonType[] types, float[] delays)
    {
        // Turns off the buttons left over from the previous preview before new ones are taken from
        // the pool.
        _actionButtonRoot.SetActiveChildren(false);
        _buttonSequence = DOTween.Sequence();

        for (int i = 0; i < types.Length; i++)
        {
            var button = _previewButtonPool.GetObjectRelative(_actionButtonRoot).GetComponent<PreviewButton>();
            // Setting the sibling index to i keeps the buttons ordered left to right by press
            // order, whichever pooled object was handed back.
            button.transform.SetSiblingIndex(i);
            button.Image.sprite = SingletonScriptableObject<SpriteFactory>.Instance.GetControlButton(types[i]);
            // Button i plays after the sum of delays[0] through delays[i], since each interval is
            // appended after the previous callback.
            _buttonSequence.AppendInterval(delays[i]).AppendCallback(button.Play);
        }

        return _buttonSequence;
    }

    /// <summary>
    /// One shared button plays once per delays entry. Shooting with delays {1, 0.3, 0.3} plays it
    /// at 1.0 s, 1.3 s and 1.6 s.
    /// </summary>
    private Sequence ConstructPreviewButtonRepeat(ControlButtonType type, float[] delays)
    {
        _actionButtonRoot.SetActiveChildren(false);
        _buttonSequence = DOTween.Sequence();
        var button = _previewButtonPool.GetObjectRelative(_actionButtonRoot).GetComponent<PreviewButton>();
        button.Image.sprite = SingletonScriptableObject<SpriteFactory>.Instance.GetControlButton(type);

        for (int i = 0; i < delays.Length; i++)
        {
            _buttonSequence.AppendInterval(delays[i]).AppendCallback(button.Play);
        }

        return _buttonSequence;
    }

    /// <summary>
    /// The button is held from delay until delay + holdDuration. For the hold action that is from
    /// 0.5 s to 0.5 + 1.2 × 2 + 1 = 3.9 s, the same moment HoldActionPlayerEnd releases the shield.
    /// </summary>
    private Sequence ConstructPreviewButtonHold(ControlButtonType type, float delay, float holdDuration)
    {
        _actionButtonRoot.SetActiveChildren(false);
        _buttonSequence = DOTween.Sequence();
        var button = _previewButtonPool.GetObjectRelative(_actionButtonRoot).GetComponent<PreviewButton>();
        button.Image.sprite = SingletonScriptableObject<SpriteFactory>.Instance.GetControlButton(type);

        _buttonSequence.AppendInterval(delay).AppendCallback(button.Hold);
        _buttonSequence.AppendInterval(holdDuration).AppendCallback(button.Release);

        return _buttonSequence;
    }

    /// <summary>
    /// Called from OnDestroy so the button sequence does not outlive the component.
    /// </summary>
    private void OnDestroyPreviewButtons()
    {
        _buttonSequence.SafeKill();
    }

    #endregion

    #region Preview Control

    /// <summary>
    /// The looping master sequence. FinishInitActing replaces it, ResetPreview and OnDestroy kill
    /// it, and several previews attach OnKill handlers to it that clean up effects or animator
    /// state.
    /// </summary>
    private Sequence _actingSequence;
    /// <summary>
    /// Scales this transform from 1 to PreviewScale. SetAutoKill(false) keeps the tween alive, so
    /// tab switches and PreviewSkill can replay it forward and backward.
    /// </summary>
    private Tween _scaleTween;
    /// <summary>
    /// Read again from each newly built player model. The null checks around it let costume and gun
    /// calls be skipped when a model has no PlayerSkinComponent.
    /// </summary>
    private PlayerSkinComponent _playerSkinCmp;
    /// <summary>
    /// The level being shown, kept between 1 and the skill's max level by PreviewSkill and
    /// NavigatePreview.
    /// </summary>
    private int _currentLevel;
    /// <summary>
    /// The parent's local position captured in Start; EnablePreviewPanel(true) moves the parent
    /// back here.
    /// </summary>
    private Vector3 _previewRootOriginalPos;
    /// <summary>
    /// Set when the level is above 1, and read when DoubleJumpPlayerSecondJump fires inside the
    /// loop.
    /// </summary>
    private bool _doubleJumpAttack;

    /// <summary>
    /// The monkey's projectile in the hold-action preview; _monkeyBulletExplodeFX is spawned where
    /// it lands.
    /// </summary>
    [SerializeField] private GameObject _monkeyPreviewBullet;
    [SerializeField] private GameObject _monkeyBulletExplodeFX;
    /// <summary>
    /// The shield created at HoldActionPlayerHitBegin and destroyed at HoldActionPlayerEnd.
    /// </summary>
    private GameObject _holdActionDefendFX;

    /// <summary>
    /// True when the level's fall slide distance is positive. It selects the sliding path and shows
    /// the second wolf.
    /// </summary>
    private bool _holdThrowSlide;

    [SerializeField] private Button _btnNavigateLeft;
    [SerializeField] private Button _btnNavigateRight;
    [SerializeField] private Transform _navigateLevelRoot;
    [SerializeField] private GameObject _navigateRoot;

    /// <summary>
    /// Pool of level-indicator dots shown under _navigateLevelRoot.
    /// </summary>
    private BasePool _navigateDots;

    /// <summary>
    /// Level 2 and above adds a punch and the first wolf; level 3 and above (_runAttackPunchDouble)
    /// adds the second wolf.
    /// </summary>
    private bool _runAttackPunch = false;
    private bool _runAttackPunchDouble = false;

    /// <summary>
    /// The punch effect attached to the player; it is destroyed at the end of the run or when the
    /// loop is killed.
    /// </summary>
    private GameObject _runAttackEffect;

    /// <summary>
    /// PreviewShooting overwrites this from ShootingShotCounts before any shooting builder reads
    /// it.
    /// </summary>
    private int ShootingShotCount = 3;


    /// <summary>
    /// Taken from the level's gun data. When true, the second wolf appears and the first wolf's
    /// start and knockback are joined by the second's.
    /// </summary>
    private bool _shootingPiercing = false;

    /// <summary>
    /// These hit delays are measured after SpecialSkillStartDuration. SpecialSkillEnemyTween
    /// derives them from SpecialSkillDuration, which SpecialSkillPlayerTween must set first.
    /// </summary>
    private float SpecialSkillWolf1HitDelay;
    private float SpecialSkillWolf2HitDelay;
    private float SpecialSkillDuration;
    private float SpecialSkillEffectDelayDuration;
    /// <summary>
    /// The laser preview object for the PlayerType.Clex special skill, toggled by
    /// SpecialSkillClexStart and SpecialSkillClexEnd.
    /// </summary>
    private GameObject _skillObj;

    private readonly float PreviewScale = 1.8f;

    /// <summary>
    /// The four enemy entities are constructed in Awake. _player gets its transform only in
    /// OnSelectCharacter, from Start or a carousel event.
    /// </summary>
    private PreviewEntity _player = new PreviewEntity();
    private PreviewEntity _wolf1 = new PreviewEntity();
    private PreviewEntity _wolf2 = new PreviewEntity();
    private PreviewEntity _bird = new PreviewEntity();
    private PreviewEntity _monkey = new PreviewEntity();

    /// <summary>
    /// Stays None until the first PreviewSkill call; NavigatePreview and UpdatePreviewLevel take
    /// the max level from it.
    /// </summary>
    private SkillType _currentSkill = SkillType.None;

    /// <summary>
    /// Reads the PlayerConfig singleton on every access instead of caching it.
    /// </summary>
    private PlayerConfig _config { get { return SingletonScriptableObject<PlayerConfig>.Instance; } }

    /// <summary>
    /// The enemy entities, both pools and the scale tween are set up here so that they exist before
    /// Start builds the player or any shop event arrives.
    /// </summary>
    private void Awake()
    {
        _wolf1.Construct(_wolf1Transform);
        _wolf2.Construct(_wolf2Transform);
        _bird.Construct(_birdTransform);
        _monkey.Construct(_monkeyTransform);

        InitPreviewNavigation();
        InitPreviewButtons();
        InitTween();

        ShopManager.SelectCharacter.OnSelectCharacter += OnSelectCharacter;
    }

    /// <summary>
    /// Subscribes to the ShopManager singleton here rather than in Awake, records the parent's
    /// starting position, and builds the player model for the saved PlayerType.
    /// </summary>
    private void Start()
    {
        SimpleSingleton<ShopManager>.Instance.OnSwitchTab += OnSwitchShopTab;
        SimpleSingleton<ShopManager>.Instance.OnFocusItem += OnFocusItem;

        _previewRootOriginalPos = transform.parent.localPosition;

        OnSelectCharacter((int)GamePrefs.PlayerType);
    }

    /// <summary>
    /// The scale is set to 1 before DOScale captures its start value, so the tween runs from 1 to
    /// 1.8. It is paused at once, so nothing scales until a tab switch or PreviewSkill plays it.
    /// </summary>
    private void InitTween()
    {
        transform.SetScaleXY(1);
        _scaleTween = transform.DOScale(PreviewScale, 0.2f)
            .SetEase(Ease.Linear)
            .SetAutoKill(false)
            .Pause();
    }

    /// <summary>
    /// Creates a fresh preview model for GamePrefs.PlayerType under this transform and sets its
    /// sorting group, then destroys the previous model. It re-wraps _player and re-reads the skin
    /// component, and finally reapplies the saved hat and shirt.
    /// </summary>
    private void OnSelectCharacter(int characterIndex)
    {
        var go = SingletonScriptableObject<PrefabFactory>.Instance.PreviewCharacters(GamePrefs.PlayerType).Create(transform, false).transform;
        go.SetScaleXY(100f);
        go.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingLayerName = "Character";
        go.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = 2;

        // On the first call _player has no transform yet, so there is nothing to destroy.
        if (_player.Transform != null)
            Destroy(_player.GameObject);
        _player.Construct(go);
        _playerSkinCmp = go.GetComponent<PlayerSkinComponent>();

        ResetCostume();
    }

    /// <summary>
    /// Only losing focus does anything here; a new preview starts when PreviewSkill is called.
    /// </summary>
    private void OnFocusItem(bool isFocus)
    {
        if (!isFocus)
        {
            ResetPreview();
        }
    }

    /// <summary>
    /// Every tab switch resets the preview. The Skill tab jumps the scale tween to its end, the
    /// Costume tab flattens the model, and the Misc tab moves the whole panel off-screen; any other
    /// tab leaves the scale as it is.
    /// </summary>
    private void OnSwitchShopTab(ShopManager.Tab tab)
    {
        ResetPreview();

        switch (tab)
        {
            case ShopManager.Tab.Skill:
                // Restart, PlayForward and then Complete lands at the full 1.8 scale at once,
                // without a visible 0.2 s animation.
                _scaleTween.Restart(true);
                _scaleTween.PlayForward();
                _scaleTween.Complete();
                break;
            case ShopManager.Tab.Costume:
                _scaleTween.Pause();
                // With the tween paused, zeroing the X and Y scale hides the model on the Costume
                // tab.
                transform.SetScaleXY(0);
                break;
        }

        EnablePreviewPanel(tab != ShopManager.Tab.Misc);
    }

    /// <summary>
    /// Passes the spawned object to EffectManager for both particle systems and sprite renderers;
    /// spawned effects and bullets that should follow the preview mask go through here.
    /// </summary>
    private void SetObjectInsideMask(GameObject obj)
    {
        EffectManager.ProsessMaskEffectParticleSystem(obj);
        EffectManager.ProsessMaskEffectSpriteRenderer(obj);
    }

    #region Act

    /// <summary>
    /// Kills the previous loop and starts a new sequence. Join places each part at time 0, so the
    /// button sequence and every actor tween run in parallel. The loop lasts as long as the longest
    /// part, and shorter parts stay idle until it restarts. For the double jump with the bird, the
    /// player tween lasts 1 + 0.5 + 0.5 + 1 = 3 s and the bird tween 1.7 + 0.5 = 2.2 s, so the loop
    /// repeats every 3 s.
    /// </summary>
    private void FinishInitActing(params Sequence[] actTween)
    {
        _actingSequence.SafeKill();
        _actingSequence = DOTween.Sequence();

        // Joins the current _buttonSequence, so a ConstructPreviewButton* call for this same
        // preview must come first.
        _actingSequence.Join(_buttonSequence);

        for (int i = 0; i < actTween.Length; i++)
        {
            _actingSequence.Join(actTween[i]);
        }

        // A loop count of -1 repeats the sequence until it is killed.
        _actingSequence.SetLoops(-1);
    }

    #endregion

    /// <summary>
    /// Runs every frame: it hides or shows the character depending on popups, then advances each
    /// preview entity.
    /// </summary>
    private void Update()
    {
        // Any open popup (PopupCount above 0) hides the character and the buttons.
        EnablePreviewCharacter(PopupBehaviour.PopupCount <= 0);

        _player.Update();
        _wolf1.Update();
        _wolf2.Update();
        _bird.Update();
        _monkey.Update();
    }

    /// <summary>
    /// Kills every sequence this component owns before unsubscribing from the shop events.
    /// </summary>
    private void OnDestroy()
    {
        OnDestroyPreviewButtons();
        _actingSequence.SafeKill();
        _scaleTween.SafeKill();

        // The shop and the carousel may be gone first when the whole scene goes.
        if (ShopManager.SelectCharacter != null)
            ShopManager.SelectCharacter.OnSelectCharacter -= OnSelectCharacter;
        if (SimpleSingleton<ShopManager>.Instance != null)
        {
            SimpleSingleton<ShopManager>.Instance.OnSwitchTab -= OnSwitchShopTab;
            SimpleSingleton<ShopManager>.Instance.OnFocusItem -= OnFocusItem;
        }
    }

    #region Preview Item

    /// <summary>
    /// Kills the loop, which runs any OnKill cleanup, and puts the player back at the origin
    /// standing. It hides the buttons and level navigation, restores the saved costume, clears
    /// spawned objects and hides every enemy. The scale tween is left alone.
    /// </summary>
    private void ResetPreview()
    {
        _actingSequence.SafeKill();

        // Killing the loop leaves the player wherever the tween stopped, so the position is set
        // back explicitly.
        _player.Transform.localPosition = Vector3.zero;
        _player.SetTrigger(TriggerHelper.Stand);

        _actionButtonRoot.SetActiveChildren(false);
        _navigateRoot.SetActive(false);

        ResetCostume();
        ClearBulletAndEffect();

        _bird.SetActive(false);
        _wolf1.SetActive(false);
        _wolf2.SetActive(false);
        _monkey.SetActive(false);
    }

    /// <summary>
    /// Reapplies the hat and shirt saved in GamePrefs, undoing any costume being previewed.
    /// </summary>
    private void ResetCostume()
    {
        PreviewHat(GamePrefs.PlayerHatIndex);
        PreviewShirt(GamePrefs.PlayerShirtIndex);
    }

    /// <summary>
    /// Bullets get DOTween.Kill on their transform before Destroy, so their movement tween stops
    /// and its OnComplete, which spawns an explosion, does not run.
    /// </summary>
    private void ClearBulletAndEffect()
    {
        for (int i = _effectRoot.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(_effectRoot.GetChild(i).gameObject);
        }

        for (int i = _bulletRoot.childCount - 1; i >= 0; i--)
        {
            DOTween.Kill(_bulletRoot.GetChild(i));
            GameObject.Destroy(_bulletRoot.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Hiding moves this transform to Y 10000 rather than deactivating it, so its GameObject stays
    /// active and the loop keeps playing. Because this runs every frame, it overrides any other Y
    /// set on this transform.
    /// </summary>
    private void EnablePreviewCharacter(bool enabled)
    {
        transform.SetLocalPositionY(enabled ? -230f : 10000f);
        _actionButtonRoot.gameObject.SetActive(enabled);
    }

    /// <summary>
    /// Moves the parent back to the position captured in Start, or far off-screen at (9999, 9999)
    /// when disabled.
    /// </summary>
    private void EnablePreviewPanel(bool enabled)
    {
        if (enabled)
        {
            transform.parent.localPosition = _previewRootOriginalPos;
        }
        else
        {
            transform.parent.localPosition = new Vector3(9999,9999,0);
        }
    }

    #endregion

    /// <summary>
    /// A level of 0 or below becomes 1. Non-hero characters show that level, while heroes always
    /// show the skill's max level. For example, a hero asking for level 1 of a three-level skill
    /// sees level 3. The previous enemies and spawned objects are cleared before the per-skill
    /// method turns on only the enemies it needs.
    /// </summary>
    public void PreviewSkill(SkillType skill, int level)
    {
        if (level <= 0)
            level = 1;

        if (!GamePrefs.PlayerType.IsHero())
        {
            _currentLevel = level;
        }
        else
        {
            _currentLevel = skill.GetMaxLevel();
        }

        // Must be set before UpdatePreviewLevel, which reads the max level from _currentSkill.
        _currentSkill = skill;
        UpdatePreviewLevel();

        // Plays the scale tween back toward scale 1 over its 0.2 s duration.
        _scaleTween.PlayBackwards();

        _wolf1.SetActive(false);
        _wolf2.SetActive(false);
        _monkey.SetActive(false);
        _bird.SetActive(false);
        ClearBulletAndEffect();

        // HoldAction has no level variants, so it is dispatched without _currentLevel.
        switch (skill)
        {
            case SkillType.GroundAttack:
                PreviewGroundAttack(_currentLevel);
                break;
            case SkillType.AirAttack:
                PreviewAirAttack(_currentLevel);
                break;
            case SkillType.DoubleJump:
                PreviewDoubleJump(_currentLevel);
                break;
            case SkillType.HoldThrow:
                PreviewHoldThrow(_currentLevel);
                break;
            case SkillType.Shooting:
                PreviewShooting(_currentLevel);
                break;
            case SkillType.SpecialSkill:
                PreviewSpecialSkill(_currentLevel);
                break;
            case SkillType.RunAttack:
                PreviewRunAttack(_currentLevel);
                break;
            case SkillType.HoldAction:
                PreviewHoldAction();
                break;
        }
    }

    /// <summary>
    /// Applies the candidate hat and then reapplies the saved shirt, so the model combines the
    /// previewed hat with the owned shirt; the carousel gets -1 for the shirt.
    /// </summary>
    public void PreviewHat(int hatIndex)
    {
        ShopManager.SelectCharacter.PreviewAlexCostume(hatIndex, -1);

        if (_playerSkinCmp != null)
        {
            _playerSkinCmp.ApplyHatSkin(hatIndex);
            _playerSkinCmp.ApplyShirtSkin(GamePrefs.PlayerShirtIndex);
        }
    }

    /// <summary>
    /// Mirrors PreviewHat: it shows the candidate shirt with the saved hat, and the carousel gets
    /// -1 for the hat.
    /// </summary>
    public void PreviewShirt(int shirtIndex)
    {
        ShopManager.SelectCharacter.PreviewAlexCostume(-1, shirtIndex);

        if (_playerSkinCmp != null)
        {
            _playerSkinCmp.ApplyShirtSkin(shirtIndex);
            _playerSkinCmp.ApplyHatSkin(GamePrefs.PlayerHatIndex);
        }
    }

    /// <summary>
    /// Uses one index for both the hat and the shirt, so a matching set is previewed together.
    /// </summary>
    public void SetCombo(int costumeIndex)
    {
        ShopManager.SelectCharacter.PreviewAlexCostume(costumeIndex, costumeIndex);

        if (_playerSkinCmp != null)
        {
            _playerSkinCmp.ApplyHatSkin(costumeIndex);
            _playerSkinCmp.ApplyShirtSkin(costumeIndex);
        }
    }

    #region DoubleJump 

    /// <summary>
    /// Positions are local preview units and durations are seconds. The two jump durations are also
    /// the button delays, which keeps the presses on the jump starts.
    /// </summary>
    private static readonly float DoubleJumpPlayerStartPosX = -50f;
    private static readonly float DoubleJumpStartDuration = 1f;
    private static readonly float DoubleJumpFirstJumpDuration = .5f;
    private static readonly float DoubleJumpSecondJumpDuration = .5f;
    private static readonly float DoubleJumpFirstJumpHeight = 180f;
    private static readonly float DoubleJumpFirstJumpDeltaX = 50f;
    private static readonly float DoubleJumpSecondJumpDeltaX = 90f;
    private static readonly float DoubleJumpEndDuration = 1f;

    /// <summary>
    /// Levels above 1 bring in the bird and switch the second jump to an attack. The Jump buttons
    /// play at 1.0 s and 1.5 s, the moments the player tween fires its first and second jump.
    /// </summary>
    public void PreviewDoubleJump(int level)
    {
        _doubleJumpAttack = level > 1;
        _bird.SetActive(_doubleJumpAttack);

        var delays = new float[] {
            DoubleJumpStartDuration,
            DoubleJumpFirstJumpDuration,
        };

        ConstructPreviewButtons(new ControlButtonType[] { ControlButtonType.Jump, ControlButtonType.Jump }, delays);

        if (!_doubleJumpAttack)
        {
            FinishInitActing(DoubleJumpPlayerTween());
        }
        else
        {
            FinishInitActing(DoubleJumpPlayerTween(), DoubleJumpEnemyTween());
        }
    }

    /// <summary>
    /// The start pose is applied immediately, so the first frame is correct, and again as the first
    /// callback, so every loop restarts from it. The player stands 1 s, jumps to (0, 180) with
    /// power 120 over 0.5 s, then to (40, -180) with power 300 over 0.5 s, lands and waits 1 s: 3 s
    /// in total.
    /// </summary>
    private Sequence DoubleJumpPlayerTween()
    {
        DoubleJumpPlayerStart();

        var tween = DOTween.Sequence();

        tween.AppendCallback(DoubleJumpPlayerStart);
        tween.AppendInterval(DoubleJumpStartDuration);
        tween.AppendCallback(DoubleJumpPlayerFirstJump);
        tween.Append(_player.Transform.DOLocalJump(new Vector3(DoubleJumpPlayerStartPosX + DoubleJumpFirstJumpDeltaX, DoubleJumpFirstJumpHeight), 120f, 1, DoubleJumpFirstJumpDuration).SetEase(Ease.Linear));
        tween.AppendCallback(DoubleJumpPlayerSecondJump);
        tween.Append(_player.Transform.DOLocalJump(new Vector3(DoubleJumpPlayerStartPosX + DoubleJumpSecondJumpDeltaX, -DoubleJumpFirstJumpHeight), 300f, 1, DoubleJumpSecondJumpDuration).SetEase(Ease.Linear));
        tween.AppendCallback(DoubleJumpPlayerLanding);
        tween.AppendInterval(DoubleJumpEndDuration);

        return tween;
    }

    private void DoubleJumpPlayerStart()
    {
        _player.Transform.localPosition = new Vector3(DoubleJumpPlayerStartPosX, 0);
        _player.SetTrigger(TriggerHelper.Stand);
    }

    private void DoubleJumpPlayerFirstJump()
    {
        SoundManager.PlaySound(SoundID.PlayerJump);
        _player.SetTrigger(TriggerHelper.Jump);
    }

    /// <summary>
    /// The attack variant triggers DoubleJumpAttack and, for non-heroes only, adds the config's
    /// attack effect on the player. Otherwise a landing puff marks the mid-air jump.
    /// </summary>
    private void DoubleJumpPlayerSecondJump()
    {
        SoundManager.PlaySound(SoundID.PlayerJump);

        if (_doubleJumpAttack)
        {
            _player.SetTrigger(TriggerHelper.DoubleJumpAttack);

            if (!GamePrefs.PlayerType.IsHero())
                _config.DoubleJumpAttackEffect.CreateLocal(_player.Transform);
        }
        else
        {
            _player.SetTrigger(TriggerHelper.DoubleJump);
            // The puff is placed at the player's world position plus the prefab's own position
            // offset, then reparented to _effectRoot so ClearBulletAndEffect removes it.
            var effect = SingletonScriptableObject<EffectFactory>.Instance.Landing.Create(transform).transform;
            effect.position = _player.Transform.position + SingletonScriptableObject<EffectFactory>.Instance.Landing.transform.position;
            effect.SetParent(_effectRoot);
        }

    }

    /// <summary>
    /// Landing uses the same puff placement as the mid-air jump, then returns the player to
    /// standing.
    /// </summary>
    private void DoubleJumpPlayerLanding()
    {
        var effect = SingletonScriptableObject<EffectFactory>.Instance.Landing.Create(transform).transform;
        effect.position = _player.Transform.position + SingletonScriptableObject<EffectFactory>.Instance.Landing.transform.position;
        effect.SetParent(_effectRoot);
        _player.SetTrigger(TriggerHelper.Stand);
        SoundManager.PlaySound(SoundID.PlayerLanding);
    }

    /// <summary>
    /// The bird is hit at 1 + 0.5 + 0.2 = 1.7 s, which is 0.2 s into the player's second jump. It
    /// is then knocked to (300, 0) while rotating to -90 degrees over 0.5 s.
    /// </summary>
    private Sequence DoubleJumpEnemyTween()
    {
        DoubleJumpEnemyStart();

        var tween = DOTween.Sequence();
        tween.AppendCallback(DoubleJumpEnemyStart);
        tween.AppendInterval(DoubleJumpStartDuration + DoubleJumpFirstJumpDuration + .2f);
        tween.AppendCallback(DoubleJumpEnemyHit);
        tween.Append(_birdTransform.DOLocalJump(new Vector3(300f, 0f), 300f, 1, .5f).SetEase(Ease.Linear));
        tween.Join(_birdTransform.DOLocalRotate(new Vector3(0f, 0f, -90f), .5f));

        return tween;
    }

    /// <summary>
    /// Resets the bird to (130, 300) in flight on every loop.
    /// </summary>
    private void DoubleJumpEnemyStart()
    {
        _birdTransform.SetLocalPositionXY(130f, 300f);
        _bird.SetTrigger(HashDictionary.Fly);
    }

    /// <summary>
    /// The hit does nothing unless the bird is active in the hierarchy. The damage effect is placed
    /// on the player near (1, 0.9) with a random offset of length 0.3.
    /// </summary>
    private void DoubleJumpEnemyHit()
    {
        if (!_bird.GameObject.activeInHierarchy)
            return;

        var effect = _config.GroundAttackDamageEffect.First.CreateLocal(_player.Transform).transform;
        // onUnitSphere × 0.3 is a random vector of length 0.3, which varies each hit's position
        // slightly, including in z.
        effect.localPosition = new Vector3(1f, 0.9f, 0) + UnityEngine.Random.onUnitSphere * .3f;
        effect.SetParent(_effectRoot);

        _bird.SetTrigger(HashDictionary.Stun1);
        _bird.PlayHitColorEffect();
    }

    #endregion

    #region GroundAttack

    private readonly Vector3 GroundAttackPlayerStartPos = Vector3.zero;
    private readonly Vector3 GroundAttackEnemyStartPos = new Vector3(320f, 0f, 0f);
    private readonly float GroundAttackStartDuration = 1f;
    private readonly float GroundAttackEndDuration = 1f;

    /// <summary>
    /// Adds one Attack button per combo step. delays[0] is the 1 s lead-in and delays[i + 1] is
    /// step i's ReadyTime, so presses land at 1 + the sum of the earlier ReadyTimes. With
    /// ReadyTimes 0.4, 0.5 and 0.6, presses fall at 1.0, 1.4 and 1.9 s, and the last ReadyTime is
    /// never read by ConstructPreviewButtons.
    /// </summary>
    private void PreviewGroundAttack(int level)
    {
        var data = _config.GetGroundAttackDatas(level);
        int count = data.Length;

        float[] delays = new float[count + 1];
        ControlButtonType[] types = new ControlButtonType[count];

        delays[0] = GroundAttackStartDuration;

        for (int i = 0; i < count; i++)
        {
            types[i] = ControlButtonType.Attack;
            delays[i + 1] = data[i].ReadyTime;
        }

        ConstructPreviewButtons(types, delays);
        FinishInitActing(GroundAttackPlayerTween(level), GroundAttackEnemyTween(level));
    }
    /// <summary>
    /// The step count comes from GetGroundAttackDatas, but the timings, effects and sounds come
    /// from PlayerConfig or, for heroes, the hero config, so those arrays need at least count
    /// entries. After the start pose and a 1 s wait, each step fires its hit and then waits its
    /// ready time; the sequence ends standing for 1 s.
    /// </summary>
    private Sequence GroundAttackPlayerTween(int level)
    {
        _player.Transform.localPosition = GroundAttackPlayerStartPos;

        float[] readyTime;
        GameObject[] attackEffect;
        AudioClip[] attackSound;
        int count = _config.GetGroundAttackDatas(level).Length;

        if (!GamePrefs.PlayerType.IsHero())
        {
            readyTime = _config.GroundAttackReadyTimes(level);
            attackSound = _config.GroundAttackSounds;
            attackEffect = _config.GroundAttackEffects;
        }
        else
        {
            var data = SingletonScriptableObject<ShopConfig>.Instance.CostumeConfig.GetHeroConfig(GamePrefs.PlayerType);
            readyTime = data.GroundAttackReadyTimes;
            attackEffect = data.GroundAttackEffects;
            attackSound = data.GroundAttackSounds;
        }

        var tween = DOTween.Sequence();

        tween.AppendCallback(GroundAttackPlayerStart);
        tween.AppendInterval(GroundAttackStartDuration);

        for (int i = 0; i < count; i++)
        {
            // Copies into locals so each lambda keeps its own step's values instead of sharing the
            // loop variable.
            float delay = readyTime[i];
            // GetAnimationTrigger takes a 1-based step number, so step 0 asks for trigger 1.
            int trigger = GroundAttack.GetAnimationTrigger(i + 1);

            GameObject attack = attackEffect[i];
            AudioClip sound = attackSound[i];

            tween.AppendCallback(() => GroundAttackPlayerHit(sound, trigger, attack));
            tween.AppendInterval(delay);
        }

        tween.AppendCallback(GroundAttackPlayerEnd);
        tween.AppendInterval(GroundAttackEndDuration);

        return tween;
    }

    private void GroundAttackPlayerStart()
    {
        _player.Transform.localPosition = GroundAttackPlayerStartPos;
        _player.SetTrigger(TriggerHelper.Stand);
    }

    /// <summary>
    /// Triggers the animation, spawns the effect on the player, moves it under _effectRoot and
    /// masks it; a null effect is skipped, but the sound still plays.
    /// </summary>
    private void GroundAttackPlayerHit(AudioClip soundClip, int animationTrigger, GameObject attackEffect)
    {
        _player.ForceSetTrigger(animationTrigger);
        if (attackEffect != null)
        {
            var effect = attackEffect.CreateLocal(_player.Transform).transform;
            effect.SetParent(_effectRoot);
            SetObjectInsideMask(effect.gameObject);
        }

        SoundManager.PlaySound(soundClip);
    }

    private void GroundAttackPlayerEnd()
    {
        _player.SetTrigger(TriggerHelper.Stand);
    }

    #region Enemy

    /// <summary>
    /// The wolf walks from x 320 to 100 in 1 s, matching the player's lead-in. Each step waits
    /// BulletTime, applies the hit, and then waits ReadyTime - BulletTime, so hit i lands
    /// BulletTime after press i. With ReadyTime 0.4 and BulletTime 0.1, hits land at 1.1 and 1.5 s.
    /// After the last hit the remainder is skipped, so the knockback jump to (250, 0) with a -90
    /// degree spin starts at once.
    /// </summary>
    private Sequence GroundAttackEnemyTween(int level)
    {
        _wolf1.SetActive(true);
        GroundAttackEnemyStart();

        var attacks = _config.GetGroundAttackDatas(level);
        int count = attacks.Length;

        var tween = DOTween.Sequence();
        tween.AppendCallback(GroundAttackEnemyStart);
        tween.Append(_wolf1.Transform.DOLocalMoveX(100f, GroundAttackStartDuration).SetEase(Ease.Linear));

        for (int i = 0; i < count; i++)
        {
            var attack = attacks[i];
            // The copy gives each callback its own index for the stun alternation.
            int hitIndex = i;

            tween.AppendInterval(attack.BulletTime);
            tween.AppendCallback(() => GroundAttackEnemeyHit(hitIndex));

            if (i != count - 1)
                tween.AppendInterval(attack.ReadyTime - attack.BulletTime);
        }

        tween.Append(_wolf1.Transform.DOLocalJump(Vector3.right * 250f, 150f, 1, .5f));
        tween.Join(_wolf1.Transform.DORotate(new Vector3(0f, 0f, -90f), .5f));

        return tween;
    }

    /// <summary>
    /// Reset clears the wolf's knockback pose before it is placed at (320, 0), facing left and
    /// walking in.
    /// </summary>
    private void GroundAttackEnemyStart()
    {
        _wolf1Transform.localPosition = GroundAttackEnemyStartPos;
        _wolf1.Reset();
        _wolf1.SetTrigger(TriggerHelper.WalkAttack);
        _wolf1Transform.SetDirection(HDirection.Left);
    }

    /// <summary>
    /// Even hit indexes play Stun1 and odd ones Stun2, so a three-step combo shows Stun1, Stun2 and
    /// Stun1.
    /// </summary>
    private void GroundAttackEnemeyHit(int hitIndex)
    {
        var effect = _config.GroundAttackDamageEffect.First.CreateLocal(_player.Transform).transform;
        effect.localPosition = new Vector3(1f, 0.9f, 0) + UnityEngine.Random.onUnitSphere * .3f;
        effect.SetParent(_effectRoot);

        _wolf1.PlayHitColorEffect();

        if (hitIndex % 2 == 0)
            _wolf1.SetTrigger(TriggerHelper.Stun1);

        else if (hitIndex % 2 == 1)
            _wolf1.SetTrigger(TriggerHelper.Stun2);
    }



    #endregion

    #endregion

    #region AirAttack

    private readonly float AirAttackStartDuration = 1f;
    private readonly float AirAttackEndDuration = 1f;
    private readonly float AirAttackJumpDuration = 0.2f;
    private readonly float AirAttackDuration = 0.2f;
    private readonly float AirAttackJumpHeight = 200f;
    private readonly Vector3 AirAttackForwardDelta = new Vector3(150f, -150f, 0f);
    private readonly Vector3 AirAttackBackwardDelta = new Vector3(-100f, 150f, 0f);
    private readonly Vector3 AirAttackPlayerStartPos = new Vector3(-100f, 0f, 0f);

    /// <summary>
    /// The buttons are one Jump followed by one Attack per hit; the delays list has one more entry
    /// than the buttons, and that last entry is unused. The Jump plays at 1.0 s and the first
    /// Attack at 1.2 s. Each later Attack follows 0.4 s after the previous one, matching one 0.2 s
    /// forward and 0.2 s backward swing.
    /// </summary>
    public void PreviewAirAttack(int level)
    {
        _airAttackLevel = level;
        _airAttackTotalHit = Configs.GetAirAttackMaxHit(level);

        List<ControlButtonType> buttons = new List<ControlButtonType>();
        List<float> delays = new List<float>();

        buttons.Add(ControlButtonType.Jump);
        delays.Add(AirAttackStartDuration);
        delays.Add(AirAttackJumpDuration);

        for (int i = 0; i < _airAttackTotalHit; i++)
        {
            delays.Add(AirAttackDuration * 2);
            buttons.Add(ControlButtonType.Attack);
        }

        ConstructPreviewButtons(buttons.ToArray(), delays.ToArray());

        FinishInitActing(
            AirAttackPlayerTween(),
            AirAttackEnemyTween()
            );

        // Destroys an air-attack effect that is still alive if the loop is killed between a
        // forward and a backward swing.
        _actingSequence.OnKill(() =>
        {
            if (_airAttackEffect != null)
            {
                Destroy(_airAttackEffect);
            }
        });
    }

    /// <summary>
    /// Each swing moves forward by (150, -150) and back by (-100, 150), a net (50, 0). Starting at
    /// (-100, 0) and jumping to (-100, 200), three hits end at (50, 200), and the fall lowers the
    /// player to (50, 0). The fall uses InCubic easing and is followed by the landing and a 1 s
    /// wait.
    /// </summary>
    private Sequence AirAttackPlayerTween()
    {
        // DOLocalMove takes absolute end points, so this running position accumulates each target
        // as the tweens are appended.
        var position = AirAttackPlayerStartPos;

        AirAttackPlayerStart();

        var tween = DOTween.Sequence();

        tween.AppendCallback(AirAttackPlayerStart);
        tween.AppendInterval(AirAttackStartDuration);

        // Jump
        position += Vector3.up * AirAttackJumpHeight;
        tween.AppendCallback(AirAttackPlayerStartJump);

        tween.Append(_player.Transform.DOLocalMove(position, AirAttackJumpDuration).SetEase(Ease.Linear));


        for (int i = 0; i < _airAttackTotalHit; i++)
        {
            int hitIndex = i;
            position += AirAttackForwardDelta;
            tween.AppendCallback(() => AirAttackPlayerJumpForward(hitIndex));

            tween.Append(_player.Transform.DOLocalMove(position, AirAttackDuration).SetEase(Ease.Linear));

            position += AirAttackBackwardDelta;
            tween.AppendCallback(AirAttackPlayerJumpBackward);

            // The backward move eases out, so each rebound slows toward its peak.
            tween.Append(_player.Transform.DOLocalMove(position, AirAttackDuration).SetEase(Ease.OutCubic));
        }

        position += Vector3.down * AirAttackJumpHeight;
        tween.AppendCallback(AirAttackPlayerFall);
        tween.Append(_player.Transform.DOLocalMove(position, AirAttackJumpDuration).SetEase(Ease.InCubic));
        tween.AppendCallback(AirAttackPlayerLanding);
        tween.AppendInterval(AirAttackEndDuration);


        return tween;
    }

    private void AirAttackPlayerStart()
    {
        _player.Transform.localPosition = AirAttackPlayerStartPos;
        _player.SetTrigger(TriggerHelper.Stand);
    }

    private void AirAttackPlayerStartJump()
    {
        _player.SetTrigger(TriggerHelper.Jump);
    }

    /// <summary>
    /// The sound is chosen per hit index, from AirAttackHits for heroes or from AirAttackSounds
    /// otherwise, so both need at least _airAttackTotalHit entries. Any effect is attached to the
    /// player and kept in _airAttackEffect for the matching backward callback to destroy.
    /// </summary>
    private void AirAttackPlayerJumpForward(int hitIndex)
    {
        _player.SetTrigger(TriggerHelper.AirAttack);

        AudioClip clip;
        GameObject prefab;

        if (GamePrefs.PlayerType.IsHero())
        {
            var config = SingletonScriptableObject<ShopConfig>.Instance.CostumeConfig.GetHeroConfig(GamePrefs.PlayerType);
            clip = config.AirAttackHits[hitIndex].Sound;
            prefab = config.AirAttackEffect;
        }
        else
        {
            clip = _config.AirAttackSounds[hitIndex];
            prefab = _config.AirAttackEffect;
        }

        if (prefab != null)
        {
            _airAttackEffect = prefab.CreateLocal(_player.Transform);
        }

        SoundManager.PlaySound(clip);
    }

    private void AirAttackPlayerJumpBackward()
    {
        _player.SetTrigger(TriggerHelper.Jump);
        if (_airAttackEffect != null)
        {
            GameObject.Destroy(_airAttackEffect);
        }
    }

    private void AirAttackPlayerFall()
    {
        // No Animation
    }

    /// <summary>
    /// The landing puff is created on the player and then moved under _effectRoot so a reset clears
    /// it.
    /// </summary>
    private void AirAttackPlayerLanding()
    {
        _player.SetTrigger(TriggerHelper.Stand);
        var effect = SingletonScriptableObject<EffectFactory>.Instance.Landing.CreateLocal(_player.Transform).transform;
        effect.SetParent(_effectRoot);
    }

    /// <summary>
    /// The wolf walks from x 200 to 100 over 1 + 0.2 + 0.2 = 1.4 s, the end of the first forward
    /// swing. Hits then follow every 0.4 s, so three hits land at 1.4, 1.8 and 2.2 s, each the end
    /// of a forward swing. The last hit uses AirAttackEnemyLastHit and no trailing interval, so the
    /// knockback follows immediately.
    /// </summary>
    private Sequence AirAttackEnemyTween()
    {
        _wolf1.SetActive(true);

        AirAttackEnemyStart();

        var tween = DOTween.Sequence();

        tween.AppendCallback(AirAttackEnemyStart);
        tween.Append(_wolf1.Transform.DOLocalMoveX(100f, AirAttackStartDuration + AirAttackJumpDuration + AirAttackDuration).SetEase(Ease.Linear));

        for (int i = 0; i < _airAttackTotalHit; i++)
        {
            if (i < _airAttackTotalHit - 1)
            {
                tween.AppendCallback(AirAttackEnemyHit);
                tween.AppendInterval(AirAttackDuration * 2);
            }
            else
            {
                tween.AppendCallback(AirAttackEnemyLastHit);
            }
        }

        tween.Append(_wolf1.Transform.DOLocalJump(Vector3.right * 250f, 150f, 1, .5f));
        tween.Join(_wolf1.Transform.DORotate(new Vector3(0f, 0f, -90f), .5f));

        return tween;
    }

    private void AirAttackEnemyStart()
    {
        _wolf1Transform.localPosition = new Vector3(200f, 0f);
        _wolf1.SetTrigger(TriggerHelper.WalkAttack);
        _wolf1Transform.SetDirection(HDirection.Left);
    }

    /// <summary>
    /// The level's First damage effect is spawned in _effectRoot around (100, 100) with a random
    /// offset of up to 20 units. It copies the player's local scale.
    /// </summary>
    private void AirAttackEnemyHit()
    {
        GameObject effect = _config.AirAttackDamageEffects[_airAttackLevel - 1].First;
        Transform localTrans = effect.CreateLocal(_effectRoot).transform;

        SetObjectInsideMask(localTrans.gameObject);
        localTrans.localScale = _player.Transform.localScale;
        localTrans.localPosition = new Vector3(100f, 100f, 0) + Random.onUnitSphere * 20f;
        _wolf1.PlayHitColorEffect();
        _wolf1.SetTrigger(TriggerHelper.Stun1);
    }

    /// <summary>
    /// Same as AirAttackEnemyHit, but with the Last damage effect and Stun2, marking the final hit.
    /// </summary>
    private void AirAttackEnemyLastHit()
    {
        GameObject effect = _config.AirAttackDamageEffects[_airAttackLevel - 1].Last;
        Transform localTrans = effect.CreateLocal(_effectRoot).transform;

        SetObjectInsideMask(localTrans.gameObject);
        localTrans.localScale = _player.Transform.localScale;
        localTrans.localPosition = new Vector3(100f, 100f, 0) + Random.onUnitSphere * 20f;
        _wolf1.PlayHitColorEffect();
        _wolf1.SetTrigger(TriggerHelper.Stun2);
    }
    #endregion

    #region HoldAction

    /// <summary>
    /// The monkey's bullet flies along y 70 from x 165 to x -110.
    /// </summary>
    private static readonly Vector3 HoldActionEnemyBulletStartPos = new Vector3(165f, 70f, 0f);
    private static readonly Vector3 HoldActionenemyBulletEndPos = new Vector3(-110f, 70f, 0f);
    private static readonly float HoldActionPlayerStartX = -180f;
    private static readonly float HoldActionPrepareDuration = .5f;
    private static readonly float HoldActionNumHit = 2;
    private static readonly float HoldActionHitDuration = 1.2f;
    private static readonly float HoldActionHitEndDuration = 1f;
    private static readonly float HoldActionEndDuration = .5f;
    private static readonly float HoldActionEnemyBulletDelay = .2f;
    private static readonly float HoldActionEnemyAttackDelay = .3f;
    private static readonly float HoldActionEnemyEndAttackDelay = .3f;
    /// <summary>
    /// HoldActionEnemyBulletDuration only shortens the enemy's first wait; the bullet's actual
    /// flight is the 0.3 s set in HoldActionEnemyAttackBullet.
    /// </summary>
    private static readonly float HoldActionEnemyBulletDuration = 0f;

    /// <summary>
    /// Shows the monkey and holds the Attack button from 0.5 s for 1.2 × 2 + 1 = 3.4 s, releasing
    /// it at 3.9 s as the player lowers the shield.
    /// </summary>
    public void PreviewHoldAction()
    {
        _monkey.SetActive(true);
        ConstructPreviewButtonHold(ControlButtonType.Attack, HoldActionPrepareDuration, HoldActionHitDuration * HoldActionNumHit + HoldActionHitEndDuration);
        FinishInitActing(HoldActionPlayerTween(), HoldActionEnemyTween());
    }

    /// <summary>
    /// The player stands at x -180 and raises the shield at 0.5 s. Hit reactions come at 1.7 and
    /// 2.9 s, and the shield drops at 3.9 s, followed by 0.5 s of standing, 4.4 s in all.
    /// </summary>
    private Sequence HoldActionPlayerTween()
    {
        HoldActionPlayerStart();

        var tween = DOTween.Sequence();
        tween.AppendCallback(HoldActionPlayerStart);
        tween.AppendInterval(HoldActionPrepareDuration);
        tween.AppendCallback(HoldActionPlayerHitBegin);

        for (int i = 0; i < HoldActionNumHit; i++)
        {
            tween.AppendInterval(HoldActionHitDuration);
            tween.AppendCallback(HoldActionPlayerHit);
        }

        tween.AppendInterval(HoldActionHitEndDuration);
        tween.AppendCallback(HoldActionPlayerEnd);
        tween.AppendInterval(HoldActionEndDuration);

        return tween;
    }

    private void HoldActionPlayerStart()
    {
        _player.Transform.localPosition = new Vector2(HoldActionPlayerStartX, 0);
        _player.SetTrigger(TriggerHelper.Stand);
    }

    private void HoldActionPlayerHitBegin()
    {
        _player.SetTrigger(TriggerHelper.Defend);
        // The shield always comes from the PlayerType.Dlex hero config, whatever character is
        // shown, and is reparented so a reset clears it.
        _holdActionDefendFX = SingletonScriptableObject<ShopConfig>.Instance.CostumeConfig.GetHeroConfig(PlayerType.Dlex).DefendData.ShieldEffect.CreateLocal(_player.Transform);
        _holdActionDefendFX.transform.SetParent(_effectRoot);
    }

    /// <summary>
    /// Sets Defend again before DefendHit, then spawns the hit effect at the player's world
    /// position facing right.
    /// </summary>
    private void HoldActionPlayerHit()
    {
        _player.SetTrigger(TriggerHelper.Defend);
        _player.SetTrigger(TriggerHelper.DefendHit);

        var hitEffect = SingletonScriptableObject<ShopConfig>.Instance.CostumeConfig.GetHeroConfig(PlayerType.Dlex).DefendData.HitEffect;
        var effect = hitEffect.Create(_player.Transform.position, HDirection.Right).transform;
        effect.SetParent(_effectRoot);
    }

    private void HoldActionPlayerEnd()
    {
        if (_holdActionDefendFX != null)
            Destroy(_holdActionDefendFX);

        _player.SetTrigger(TriggerHelper.Stand);
    }

    /// <summary>
    /// frontDelay is 0.2 + 0.3 + 0.3 = 0.8 s, and the first wait is 0.5 + (1.2 - 0.8 - 0) = 0.9 s.
    /// Each cycle runs PreAttack, Attack after 0.3 s, the bullet after a further 0.2 s and the end
    /// after a further 0.3 s, then waits 0.4 s. Bullets therefore fire at 1.4 and 2.6 s and, after
    /// their 0.3 s flight, arrive at 1.7 and 2.9 s, when the player plays DefendHit. The tween ends
    /// at 4.1 s.
    /// </summary>
    private Sequence HoldActionEnemyTween()
    {
        HoldActionEnemyStart();

        float frontDelay = HoldActionEnemyBulletDelay + HoldActionEnemyAttackDelay + HoldActionEnemyEndAttackDelay;

        var tween = DOTween.Sequence();
        tween.AppendCallback(HoldActionEnemyStart);
        tween.AppendInterval(HoldActionPrepareDuration);
        tween.AppendInterval(HoldActionHitDuration - frontDelay - HoldActionEnemyBulletDuration);

        for (int i = 0; i < HoldActionNumHit; i++)
        {
            tween.AppendCallback(HoldActionEnemyPreAttack);
            tween.AppendInterval(HoldActionEnemyAttackDelay);
            tween.AppendCallback(HoldActionEnemyAttack);
            tween.AppendInterval(HoldActionEnemyBulletDelay);
            tween.AppendCallback(HoldActionEnemyAttackBullet);
            tween.AppendInterval(HoldActionEnemyEndAttackDelay);
            tween.AppendCallback(HoldActionEnemyEndAttack);

            tween.AppendInterval(HoldActionHitDuration - frontDelay);
        }

        tween.AppendInterval(frontDelay);
        tween.AppendCallback(HoldActionEnemyEndAttack);

        return tween;
    }

    private void HoldActionEnemyStart()
    {
        _monkey.Transform.SetLocalPositionXY(180f, 0f);
        _monkey.SetTrigger(TriggerHelper.Stand);
    }

    private void HoldActionEnemyPreAttack()
    {
        _monkey.SetTrigger(TriggerHelper.PreAttack);
    }

    private void HoldActionEnemyAttack()
    {
        _monkey.SetTrigger(TriggerHelper.Attack);
    }

    /// <summary>
    /// The bullet is spawned under _bulletRoot, so ClearBulletAndEffect can kill its tween. When
    /// the flight completes, an explosion is spawned at its last local position in _effectRoot and
    /// the bullet is destroyed.
    /// </summary>
    private void HoldActionEnemyAttackBullet()
    {
        GameObject explodeFX = _monkeyBulletExplodeFX;

        Transform bulletTransform = _monkeyPreviewBullet.CreateLocal(_bulletRoot).transform;

        bulletTransform.localPosition = HoldActionEnemyBulletStartPos;

        var parameter = new TweenParams();
        parameter.SetEase(Ease.Linear);
        parameter.OnComplete(() =>
        {
            var effect = explodeFX.Create(_effectRoot, explodeFX.GetComponent<AutoDestroy>() == null).transform;
            effect.localPosition = bulletTransform.localPosition;
            SetObjectInsideMask(effect.gameObject);
            Destroy(bulletTransform.gameObject);
        });

        bulletTransform.DOLocalMove(HoldActionenemyBulletEndPos, 0.3f).SetAs(parameter);
    }

    private void HoldActionEnemyEndAttack()
    {
        _monkey.SetTrigger(TriggerHelper.Stand);
    }

    #endregion

    #region HoldThrow

    private static readonly float HoldThrowStartDuration = 0.5f;
    private static readonly float HoldThrowWalkInDuration = 0.5f;
    private static readonly float HoldThrowGrabDuration = 0.5f;
    private static readonly float HoldThrowThrowUpDuration = 0.25f;
    private static readonly float HoldThrowOnAirDuration = 0.25f;
    private static readonly float HoldThrowSlideDuration = 0.5f;
    private static readonly float HoldThrowEndDuration = 0.7f;

    /// <summary>
    /// A positive fall slide distance for the level turns on the slide and the second wolf. The
    /// Right buttons play at 1.0 s, when the player reaches the wolf and grabs it, and at 1.5 s,
    /// when the throw fires.
    /// </summary>
    public void PreviewHoldThrow(int level)
    {
        _holdThrowSlide = _config.GetFallSlideDistance(level) > 0f;

        var delays = new float[]
        {
            HoldThrowStartDuration + HoldThrowWalkInDuration,
            HoldThrowGrabDuration
        };

        ConstructPreviewButtons(new ControlButtonType[] { ControlButtonType.Right, ControlButtonType.Right }, delays);
        FinishInitActing(HoldThrowPlayerTween(level), HoldThrowEnemyTween(level));
    }

    /// <summary>
    /// The player stands at x -200 for 0.5 s, then walks to x -100 over 0.5 s and grabs. At 1.5 s
    /// it throws, and it holds for 0.7 s: 2.2 s in total.
    /// </summary>
    private Sequence HoldThrowPlayerTween(int level)
    {
        HoldThrowPlayerStart();

        var tween = DOTween.Sequence();

        // Wait for Act
        tween.AppendCallback(HoldThrowPlayerStart);
        tween.AppendInterval(HoldThrowStartDuration);

        tween.AppendCallback(HoldThrowPlayerWalkIn);
        tween.Append(_player.Transform.DOLocalMoveX(-100f, HoldThrowWalkInDuration).SetEase(Ease.Linear));
        tween.AppendCallback(HoldThrowPlayerGrab);
        tween.AppendInterval(HoldThrowGrabDuration);

        tween.AppendCallback(() => HoldThrowPlayerThrow(level));

        tween.AppendInterval(HoldThrowEndDuration);

        return tween;
    }

    private void HoldThrowPlayerStart()
    {
        _player.Transform.localPosition = new Vector3(-200f, 0f, 0f);
        _player.SetTrigger(TriggerHelper.Stand);
    }

    private void HoldThrowPlayerWalkIn()
    {
        _player.SetTrigger(TriggerHelper.Walk);
    }

    private void HoldThrowPlayerGrab()
    {
        _player.SetTrigger(TriggerHelper.Grab);
    }

    /// <summary>
    /// The throw effect array is indexed by level - 1, so level 1 uses element 0.
    /// </summary>
    private void HoldThrowPlayerThrow(int level)
    {
        _player.SetTrigger(TriggerHelper.Throw);
        _config.ThrowAttackEffects[level - 1].CreateLocal(_player.Transform).transform.SetParent(_effectRoot);
        SoundManager.PlaySound(SoundID.PlayerThrow);
    }

    /// <summary>
    /// The first wolf starts at x -50, is grabbed at 1.0 s and thrown at 1.5 s. It rises to (-130,
    /// 130) over 0.25 s, then drops in a low jump to (50, -130) over 0.25 s. With the slide, the
    /// second wolf's hit fires as the slide to x 200 begins at 2.0 s; otherwise the wolf lies down
    /// for 0.5 s. After a 0.7 s hold the tween totals 3.2 s.
    /// </summary>
    private Sequence HoldThrowEnemyTween(int level)
    {
        _wolf1.SetActive(true);
        _wolf2.SetActive(_holdThrowSlide);

        HoldThrowEnemyBegin();

        var tween = DOTween.Sequence();

        tween.AppendCallback(HoldThrowEnemyBegin);
        tween.AppendInterval(HoldThrowStartDuration + HoldThrowWalkInDuration);
        tween.AppendCallback(HoldThrowEnemyGrabbed);
        tween.AppendInterval(HoldThrowGrabDuration);
        tween.AppendCallback(HoldThrowEnemyThrowed);

        tween.Append(_wolf1Transform.DOLocalMove(new Vector3(-130f, 130f), HoldThrowThrowUpDuration).SetEase(Ease.Linear));

        if (_holdThrowSlide)
        {
            tween.AppendCallback(HoldThrowEnemyFallSlide);
        }
        else
        {
            tween.AppendCallback(HoldThrowEnemyFall);
        }

        tween.Append(_wolf1Transform.DOLocalJump(new Vector3(50f, -130f), 10f, 1, HoldThrowOnAirDuration).SetEase(Ease.Linear));

        if (_holdThrowSlide)
        {
            tween.AppendCallback(HoldThrowEnemyHit);
            tween.Append(_wolf1Transform.DOLocalMoveX(200f, HoldThrowSlideDuration).SetEase(Ease.Linear));
        }
        else
        {
            tween.AppendCallback(HoldThrowEnemeyTouchGround);
            tween.AppendInterval(HoldThrowSlideDuration);
        }

        tween.AppendInterval(HoldThrowEndDuration);

        return tween;
    }

    /// <summary>
    /// Both wolves get the Stand trigger every loop, but only the sliding variant repositions the
    /// second wolf at (200, 0).
    /// </summary>
    private void HoldThrowEnemyBegin()
    {
        _wolf1.SetTrigger(TriggerHelper.Stand);
        _wolf2.SetTrigger(TriggerHelper.Stand);

        _wolf1Transform.localPosition = new Vector3(-50f, 0f);
        _wolf1Transform.SetDirection(HDirection.Left);

        if (_holdThrowSlide)
        {
            _wolf2Transform.localPosition = new Vector3(200f, 0f);
            _wolf2Transform.SetDirection(HDirection.Left);
        }
    }

    private void HoldThrowEnemyGrabbed()
    {
        _wolf1.SetTrigger(TriggerHelper.Grabbed);
    }

    private void HoldThrowEnemyThrowed()
    {
        _wolf1.SetTrigger(TriggerHelper.Fall);
    }

    private void HoldThrowEnemyFall()
    {
        _wolf1.SetTrigger(TriggerHelper.Fall);
    }

    private void HoldThrowEnemyFallSlide()
    {
        _wolf1.SetTrigger(TriggerHelper.FallSlide);
    }

    private void HoldThrowEnemeyTouchGround()
    {
        _wolf1.SetTrigger(TriggerHelper.Down);
    }

    private void HoldThrowEnemyHit()
    {
        _wolf2.SetTrigger(TriggerHelper.Stun2);
        _wolf2.PlayHitColorEffect();
    }

    #endregion

    #region Navigation

    /// <summary>
    /// The arrows step the level by -1 or +1 through NavigatePreview.
    /// </summary>
    private void InitPreviewNavigation()
    {
        _navigateDots = new BasePool(SingletonScriptableObject<PrefabFactory>.Instance.PreviewLevelDot, 5);

        _btnNavigateLeft.onClick.AddListener(() => NavigatePreview(-1));
        _btnNavigateRight.onClick.AddListener(() => NavigatePreview(1));
    }

    /// <summary>
    /// The new level is clamped between 1 and the skill's max, so pressing right at level 3 of a
    /// three-level skill stays at 3. The whole preview is then rebuilt through PreviewSkill.
    /// </summary>
    private void NavigatePreview(int change)
    {
        int maxLevel = _currentSkill.GetMaxLevel();
        _currentLevel += change;
        _currentLevel = Mathf.Clamp(_currentLevel, 1, maxLevel);
        PreviewSkill(_currentSkill, _currentLevel);
    }

    /// <summary>
    /// For non-heroes it lays out one dot per level, filling only the current one; level 2 of 3
    /// shows empty, full, empty. Each arrow appears only when a step in its direction exists.
    /// Heroes get a single full dot and no arrows, matching PreviewSkill's use of the max level.
    /// </summary>
    private void UpdatePreviewLevel()
    {
        _navigateRoot.SetActive(true);
        _navigateLevelRoot.SetActiveChildren(false);

        int maxLevel = _currentSkill.GetMaxLevel();

        if (!GamePrefs.PlayerType.IsHero())
        {
            for (int i = 0; i < maxLevel; i++)
            {
                if (i + 1 == _currentLevel)
                {
                    GetPreviewLevelDot(true).transform.SetSiblingIndex(i);
                }
                else
                {
                    GetPreviewLevelDot(false).transform.SetSiblingIndex(i);
                }
            }

            _btnNavigateLeft.gameObject.SetActive(_currentLevel > 1);
            _btnNavigateRight.gameObject.SetActive(_currentLevel < maxLevel);
        }
        else
        {
            GetPreviewLevelDot(true);

            _btnNavigateLeft.gameObject.SetActive(false);
            _btnNavigateRight.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The pooled dot gets the full knob sprite when it is the current level and the empty one
    /// otherwise.
    /// </summary>
    private GameObject GetPreviewLevelDot(bool isOn)
    {
        var go = _navigateDots.GetObjectRelative(_navigateLevelRoot);
        go.GetComponent<Image>().sprite = isOn ? SingletonScriptableObject<SpriteFactory>.Instance.LevelKnobFull : SingletonScriptableObject<SpriteFactory>.Instance.LevelKnobEmpty;

        return go;
    }
    #endregion

    #region Run Attack

    private static readonly float RunAttackPlayerStartX = -200f;
    private static readonly float RunAttackPlayerEndX = 200f;
    private static readonly float RunAttackStartDuration = 1f;
    private static readonly float RunAttackDuration = 1f;
    private static readonly float RunAttackEndDuration = .5f;
    private static readonly float RunAttackPunchDelay = .6f;
    private static readonly float RunAttackEnemyPunchedDelay = .8f;
    private static readonly float RunAttackEnemyFallDuration = .5f;
    private static readonly float RunAttackDoubleTapDuration = .2f;

    /// <summary>
    /// Level 1 only runs, level 2 adds a punch on the first wolf, and level 3 and above adds the
    /// second wolf. The double tap plays Right at 0.8 and 1.0 s, the second press matching the
    /// start of the run. With a punch, Attack follows at 1.6 s, the time the punch callback is
    /// inserted.
    /// </summary>
    public void PreviewRunAttack(int level)
    {
        _runAttackPunch = level > 1;
        _runAttackPunchDouble = level > 2;

        _wolf1.SetActive(_runAttackPunch);
        _wolf2.SetActive(_runAttackPunchDouble);

        if (!_runAttackPunch)
        {
            // 1 - 0.2 = 0.8 s, so the second tap lands exactly when the run starts at 1.0 s.
            var delays = new float[] { RunAttackStartDuration - RunAttackDoubleTapDuration, RunAttackDoubleTapDuration };
            ConstructPreviewButtons(new ControlButtonType[] { ControlButtonType.Right, ControlButtonType.Right }, delays);
        }
        else
        {
            var delays = new float[] { RunAttackStartDuration - RunAttackDoubleTapDuration, RunAttackDoubleTapDuration, RunAttackPunchDelay };
            ConstructPreviewButtons(new ControlButtonType[] { ControlButtonType.Right, ControlButtonType.Right, ControlButtonType.Attack }, delays);
        }

        if (!_runAttackPunch)
        {
            FinishInitActing(RunAttackPlayerTween(level));
        }
        else
        {
            FinishInitActing(RunAttackPlayerTween(level), RunAttackEnemyTween());
        }

        // Destroys a punch effect that is still alive if the loop is killed mid-run.
        _actingSequence.OnKill(() =>
        {
            if (_runAttackEffect != null)
            {
                Destroy(_runAttackEffect);
            }
        });
    }

    /// <summary>
    /// The player stands at x -200 for 1 s and then runs linearly to x 200 over 1 s. It ends
    /// standing for 0.5 s, 2.5 s in total.
    /// </summary>
    private Sequence RunAttackPlayerTween(int level)
    {
        RunAttackPlayerStart();

        var tween = DOTween.Sequence();

        tween.AppendCallback(RunAttackPlayerStart);
        tween.AppendInterval(RunAttackStartDuration);
        tween.AppendCallback(RunAttackPlayerRun);
        tween.Append(_player.Transform.DOLocalMoveX(RunAttackPlayerEndX, RunAttackDuration).SetEase(Ease.Linear));

        if (_runAttackPunch)
        {
            // InsertCallback places the punch at the absolute time 1 + 0.6 = 1.6 s, partway
            // through the run, not after the appended steps.
            tween.InsertCallback(RunAttackStartDuration + RunAttackPunchDelay, () => RunAttackPlayerPunch(level));
        }

        tween.AppendCallback(RunAttackPlayerEnd);
        tween.AppendInterval(RunAttackEndDuration);

        return tween;
    }

    private void RunAttackPlayerStart()
    {
        _player.Transform.localPosition = new Vector3(RunAttackPlayerStartX, 0);
        _player.SetTrigger(TriggerHelper.Stand);
    }

    private void RunAttackPlayerRun()
    {
        _player.SetTrigger(TriggerHelper.Run);
    }

    /// <summary>
    /// The level's run-attack effect is used when the level has run-attack data, and heroes replace
    /// it with their own. The effect is kept in _runAttackEffect for RunAttackPlayerEnd or the
    /// OnKill handler to destroy.
    /// </summary>
    private void RunAttackPlayerPunch(int level)
    {
        var punch = _config.GetRunAttackData(level) != null ? _config.GetRunAttackData(level).AttackEffect : null;
        
        if(GamePrefs.PlayerType.IsHero())
        {
            punch = SingletonScriptableObject<ShopConfig>.Instance.CostumeConfig.GetHeroConfig(GamePrefs.PlayerType).RunAttackData.AttackEffect;
        }

        if (punch != null)
        {
            _runAttackEffect = punch.CreateLocal(_player.Transform);
        }

        _player.SetTrigger(TriggerHelper.RunAttack);
    }

    private void RunAttackPlayerEnd()
    {
        if (_runAttackEffect != null)
        {
            Destroy(_runAttackEffect);
        }

        _player.SetTrigger(TriggerHelper.Stand);
    }

    /// <summary>
    /// The first wolf stands at x 190 and the second at x 230. Both are stunned at 1 + 0.8 = 1.8 s,
    /// when the running player has reached x -200 + 400 × 0.8 = 120. The knockback jumps to x 300
    /// and the -90 degree spins over 0.5 s are joined to that moment.
    /// </summary>
    private Sequence RunAttackEnemyTween()
    {
        RunAttackEnemyStart();

        var tween = DOTween.Sequence();

        tween.AppendCallback(RunAttackEnemyStart);
        tween.AppendInterval(RunAttackStartDuration + RunAttackEnemyPunchedDelay);
        tween.AppendCallback(RunAttackEnemyPunched);

        tween.Join(_wolf1.Transform.DOLocalJump(Vector3.right * 300f, 150f, 1, RunAttackEnemyFallDuration));
        tween.Join(_wolf1.Transform.DORotate(new Vector3(0f, 0f, -90f), RunAttackEnemyFallDuration));

        if (_runAttackPunchDouble)
        {
            tween.Join(_wolf2.Transform.DOLocalJump(Vector3.right * 300f, 150f, 1, RunAttackEnemyFallDuration));
            tween.Join(_wolf2.Transform.DORotate(new Vector3(0f, 0f, -90f), RunAttackEnemyFallDuration));
        }

        return tween;
    }

    private void RunAttackEnemyStart()
    {
        _wolf1Transform.localPosition = new Vector3(190f, 0f);
        _wolf1Transform.SetDirection(HDirection.Left);
        _wolf1.SetTrigger(TriggerHelper.Stand);

        if (_runAttackPunchDouble)
        {
            _wolf2Transform.localPosition = new Vector3(230f, 0f);
            _wolf2Transform.SetDirection(HDirection.Left);
            _wolf2.SetTrigger(TriggerHelper.Stand);
        }
    }

    private void RunAttackEnemyPunched()
    {
        _wolf1.PlayHitColorEffect();
        _wolf1.SetTrigger(TriggerHelper.Stun1);

        if (_runAttackPunchDouble)
        {
            _wolf2.PlayHitColorEffect();
            _wolf2.SetTrigger(TriggerHelper.Stun2);
        }
    }
    #endregion

    #region Shooting

    /// <summary>
    /// Indexed by (int)PlayerType, giving the number of shots shown for each character.
    /// </summary>
    private static readonly int[] ShootingShotCounts = { 3, 1, 1 };
    private static readonly float ShootingStartDuration = 1f;
    private static readonly float ShootingShootRate = 0.3f;
    private static readonly float ShootingEndDuration = 1f;
    private static readonly float ShootingNormalDuration = 0.3f;
    private static readonly float ShootingPiercingDuration = 0.35f;
    private static readonly float ShootingFireDuration = 0.6f;

    /// <summary>
    /// The first shot waits 1 s and each later one 0.3 s, so three shots press the button at 1.0,
    /// 1.3 and 1.6 s. The OnKill handler clears the HasGun animator flag that ShootingPlayerStart
    /// sets.
    /// </summary>
    public void PreviewShooting(int level)
    {
        ShootingShotCount = ShootingShotCounts[(int)GamePrefs.PlayerType];

        // Piercing comes from the level's PlayerConfig gun data. The bullet tween reads the hero
        // gun data instead for heroes.
        _shootingPiercing = _config.GetGunData(level).NormalBullet.PassThrough;

        var delays = new float[ShootingShotCount];

        delays[0] = ShootingStartDuration;

        for (int i = 1; i < delays.Length; i++)
        {
            delays[i] = ShootingShootRate;
        }

        ConstructPreviewButtonRepeat(ControlButtonType.Shooting, delays);

        FinishInitActing(
            ShootingPlayerTween(level),
            ShootingEnemyTween(level),
            ShootingBulletTween(level)
            );

        _actingSequence.OnKill(() =>
        {
            _player.Animator.SetBool(TriggerHelper.HasGun, false);
        });
    }

    /// <summary>
    /// The level's gun skin is applied once, when the sequence is built. Each loop then stands the
    /// player at x -200 with HasGun set and fires every 0.3 s from 1.0 s. A 0.2 s pause, the stand
    /// pose and a 1 s hold follow.
    /// </summary>
    private Sequence ShootingPlayerTween(int level)
    {
        if (_playerSkinCmp != null)
        {
            _playerSkinCmp.ApplyGunSkin(_config.GetGunData(level));
        }

        ShootingPlayerStart();

        var tween = DOTween.Sequence();

        tween.AppendCallback(ShootingPlayerStart);

        tween.AppendInterval(ShootingStartDuration);

        for (int i = 0; i < ShootingShotCount; i++)
        {
            if (i > 0)
            {
                tween.AppendInterval(ShootingShootRate);
            }
            tween.AppendCallback(ShootingPlayerShoot);
        }

        tween.AppendInterval(0.2f);

        tween.AppendCallback(ShootingPlayerEnd);

        tween.AppendInterval(ShootingEndDuration);

        return tween;
    }

    private void ShootingPlayerStart()
    {
        _player.Transform.localPosition = new Vector3(-200f, 0f, 0f);
        _player.Animator.SetBool(TriggerHelper.HasGun, true);

        _player.SetTrigger(TriggerHelper.Stand);
    }

    private void ShootingPlayerShoot()
    {
        _player.ForceSetTrigger(TriggerHelper.Shoot);
    }

    private void ShootingPlayerEnd()
    {
        _player.SetTrigger(TriggerHelper.Stand);
    }

    /// <summary>
    /// The first wolf's hit lands at 1 + 0.3 = 1.3 s, when a normal bullet reaches it. The second
    /// wolf's hit follows 0.1 s later, and each pair repeats 0.3 s after the previous one. The
    /// knockback jumps follow the last pair.
    /// </summary>
    private Sequence ShootingEnemyTween(int level)
    {

        _wolf1.SetActive(true);
        _wolf2.SetActive(_shootingPiercing);

        ShootingEnemeyStart();

        var tween = DOTween.Sequence();

        tween.AppendCallback(ShootingEnemeyStart);
        tween.AppendInterval(ShootingStartDuration + ShootingNormalDuration);

        for (int i = 0;i < ShootingShotCount; i++)
        {
            int hit = i;

            tween.AppendCallback(() => ShootingEnemey1Hit(hit));
            tween.AppendInterval(.1f);
            tween.AppendCallback(() => ShootingEnemey2Hit(hit));

            if (i < ShootingShotCount - 1)
                tween.AppendInterval(ShootingShootRate - .1f);
        }

        tween.Append(_wolf1Transform.DOLocalJump(Vector3.right * 250f, 150f, 1, .5f));
        tween.Join(_wolf1Transform.DORotate(new Vector3(0f, 0f, -90f), .5f));

        if (_shootingPiercing)
        {

            tween.Join(_wolf2Transform.DOLocalJump(Vector3.right * 250f, 150f, 1, .5f));
            tween.Join(_wolf2Transform.DORotate(new Vector3(0f, 0f, -90f), .5f));
        }
        return tween;
    }

    private void ShootingEnemeyStart()
    {
        _wolf1Transform.localPosition = new Vector3(120f, 0f);
        _wolf1Transform.SetDirection(HDirection.Left);
        _wolf1.SetTrigger(TriggerHelper.Stand);

        if (_shootingPiercing)
        {
            _wolf2Transform.localPosition = new Vector3(200f, 0f);
            _wolf2Transform.SetDirection(HDirection.Left);
            _wolf2.SetTrigger(TriggerHelper.Stand);
        }
    }

    private void ShootingEnemey1Hit(int hit)
    {
        if (hit % 2 == 0)
            _wolf1.SetTrigger(TriggerHelper.Stun1);
        else
            _wolf1.SetTrigger(TriggerHelper.Stun2);

        _wolf1.PlayHitColorEffect();
    }

    /// <summary>
    /// The second wolf uses the opposite stun to the first for the same hit, so the two never play
    /// the same reaction together.
    /// </summary>
    private void ShootingEnemey2Hit(int hit)
    {
        if (hit % 2 == 0)
            _wolf2.SetTrigger(TriggerHelper.Stun2);
        else
            _wolf2.SetTrigger(TriggerHelper.Stun1);

        _wolf2.PlayHitColorEffect();
    }

    /// <summary>
    /// After a 1 s lead-in, each shot fires NumBulletPerShot normal bullets 0.1 s apart and then
    /// waits 0.3 s minus the time already spent, so every shot lasts 0.3 s. With three bullets,
    /// extraDelay reaches 0.2 and the trailing wait is 0.1 s. On the last shot a special bullet,
    /// when configured, is fired first, at the same moment.
    /// </summary>
    private Sequence ShootingBulletTween(int level)
    {

        GunData data;
        if (GamePrefs.PlayerType.IsHero())
        {
            data = SingletonScriptableObject<ShopConfig>.Instance.CostumeConfig.GetHeroConfig(GamePrefs.PlayerType).GunData;
        }
        else
        {
            data = _config.GetGunData(level);
        }

        bool isPiercing = data.NormalBullet.PassThrough;

        var tween = DOTween.Sequence();

        tween.AppendInterval(ShootingStartDuration);

        for (int i = 0; i < ShootingShotCount; i++)
        {
            if (i == ShootingShotCount - 1)
            {
                if (data.SpecialBullet.BulletPrefab != null)
                {
                    tween.AppendCallback(() =>
                    {
                        SoundManager.PlaySound(data.SpecialBullet.ShootSound);
                        ShootingSpawnSpecialBullet(data.SpecialBullet.BulletPreview, data.SpecialBullet.HitEffect);
                    });
                }
            }

            float extraDelay = 0;

            for (int j = 0; j < data.NumBulletPerShot; j++)
            {
                int bulletIndex = j;
                if (bulletIndex > 0)
                {
                    extraDelay += .1f;
                    tween.AppendInterval(.1f);
                }

                tween.AppendCallback(() =>
                {
                    SoundManager.PlaySound(data.NormalBullet.ShootSound);

                    // PlayerType.Dlex fires a fire bullet at y 60 and PlayerType.Clex a lobbed
                    // special bullet; every other character fires straight bullets alternating
                    // between y 70 and y 50.
                    if (GamePrefs.PlayerType == PlayerType.Dlex)
                    {
                        ShootingSpawnFireBullet(data.NormalBullet.BulletPreview, 60f);
                    }
                    else if (GamePrefs.PlayerType == PlayerType.Clex)
                    {
                        ShootingSpawnSpecialBullet(data.SpecialBullet.BulletPreview, data.SpecialBullet.HitEffect);
                    }
                    else
                    {
                        ShootingSpawnBullet(data.NormalBullet.BulletPreview, data.NormalBullet.HitEffect, bulletIndex % 2 == 0 ? 70f : 50f, isPiercing);
                    }
                });
            }

            tween.AppendInterval(ShootingShootRate - extraDelay);
        }

        return tween;
    }

    /// <summary>
    /// A normal bullet flies from x -150 to x 100 in 0.3 s, arriving when the enemy tween stuns the
    /// first wolf. A piercing bullet goes on to x 200 in 0.35 s. An explosion is spawned at its
    /// final world position and the bullet is then destroyed.
    /// </summary>
    private void ShootingSpawnBullet(GameObject prefab, GameObject explodeFX, float y, bool isPiercing)
    {
        Transform bulletTransform = prefab.CreateLocal(_bulletRoot).transform;
        bulletTransform.SetLocalPositionXY(-150f, y);

        var parameter = new TweenParams();
        parameter.SetEase(Ease.Linear);

        parameter.OnComplete(() =>
        {
            var effect = explodeFX.Create(_effectRoot, explodeFX.GetComponent<AutoDestroy>() == null).transform;
            effect.position = bulletTransform.position;
            SetObjectInsideMask(effect.gameObject);
            Destroy(bulletTransform.gameObject);
        });

        if (isPiercing)
        {
            bulletTransform.DOLocalMoveX(200f, ShootingPiercingDuration).SetAs(parameter);
        }
        else
        {
            bulletTransform.DOLocalMoveX(100f, ShootingNormalDuration).SetAs(parameter);
        }
    }

    /// <summary>
    /// The bullet arcs from (-150, 70) to (150, 70), rising 100 over 0.3 s. Each update turns it to
    /// face its travel since the last update, so moving equally right and up gives 45 degrees.
    /// </summary>
    private void ShootingSpawnSpecialBullet(GameObject prefab, GameObject explodeFX)
    {
        Transform bulletTransform = prefab.CreateLocal(_bulletRoot).transform;
        bulletTransform.SetLocalPositionXY(-150f, 70f);

        // Starting from the spawn position lets the first update measure real movement.
        Vector3 lastPos = bulletTransform.position;

        var parameter = new TweenParams();
        parameter.SetEase(Ease.Linear);

        parameter.OnUpdate(() =>
        {
            Vector3 flyDirection = bulletTransform.position - lastPos;
            // When a frame brings no movement, Normalize yields a zero vector and Atan2(0, 0) is
            // 0, so the bullet faces +x for that frame.
            flyDirection.Normalize();

            float angle = Mathf.Atan2(flyDirection.y, flyDirection.x);
            angle *= Mathf.Rad2Deg;

            bulletTransform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

            lastPos = bulletTransform.position;
        });

        parameter.OnComplete(() =>
        {
            var effect = explodeFX.CreateLocal(_effectRoot).transform;
            effect.position = bulletTransform.position;
            SetObjectInsideMask(effect.gameObject);
            Destroy(bulletTransform.gameObject);
        });

        bulletTransform.DOLocalJump(new Vector3(150f, 70f), 100f, 1, ShootingNormalDuration).SetAs(parameter);
    }

    /// <summary>
    /// The fire bullet slows with OutSine on its way to x 200 over 0.6 s and is destroyed without
    /// an explosion.
    /// </summary>
    private void ShootingSpawnFireBullet(GameObject prefab, float y)
    {
        Transform bulletTransform = prefab.CreateLocal(_bulletRoot).transform;
        bulletTransform.SetLocalPositionXY(-150f, y);

        var parameter = new TweenParams();
        parameter.SetEase(Ease.OutSine);

        parameter.OnComplete(() =>
        {
            Destroy(bulletTransform.gameObject);
        });

        bulletTransform.DOLocalMoveX(200f, ShootingFireDuration).SetAs(parameter);
    }

    #endregion

    #region SpecialSkill
    private static readonly float SpecialSkillStartDuration = 1f;
    private static readonly float SpecialSkillEndDuration = 1.5f;
    private static readonly float ClexSpecialSkillStartFactor = 0.4f;
    private static readonly float ClexSpecialSkillDurationFactor = 0.7f;

    /// <summary>
    /// Both wolves walk in, and one Skill button plays at 1 s. The OnKill handler destroys any
    /// laser object and sets AnimSpeed back to 1, since non-heroes change it during the skill.
    /// </summary>
    public void PreviewSpecialSkill(int level)
    {
        _wolf1.SetActive(true);
        _wolf2.SetActive(true);

        ConstructPreviewButtons(new ControlButtonType[] { ControlButtonType.Skill }, new float[] { SpecialSkillStartDuration });
        FinishInitActing(SpecialSkillPlayerTween(level), SpecialSkillEnemyTween());

        _actingSequence.OnKill(() =>
        {
            if (_skillObj != null)
            {
                GameObject.Destroy(_skillObj);
            }
            _player.AnimSpeed = 1f;
        });
    }

    /// <summary>
    /// Both arrays are indexed by (int)PlayerType and read when the player tween is built.
    /// </summary>
    private static readonly float[] SpecialSkillEffectDelayDurations = {
        0f,
        0f,
        0.05f,
    };

    private static readonly float[] SpecialSkillDurations =
    {
        0.6f,
        4f,
        1.2f,
    };

    /// <summary>
    /// Sets SpecialSkillDuration and the effect delay, which SpecialSkillEnemyTween reads;
    /// FinishInitActing's arguments are evaluated left to right, so this tween is built first. The
    /// player stands 1 s, triggers Skill, waits the effect delay and spawns the effect.
    /// PlayerType.Clex then turns the laser on after 0.4 × duration and off after a further 0.7 ×
    /// duration; others simply wait the duration. With a 0.6 s duration and no delay, the end pose
    /// comes at 1 + 0.6 + 1.5 = 3.1 s.
    /// </summary>
    private Sequence SpecialSkillPlayerTween(int level)
    {
        SpecialSkillDuration = SpecialSkillDurations[(int)GamePrefs.PlayerType];
        SpecialSkillEffectDelayDuration = SpecialSkillEffectDelayDurations[(int)GamePrefs.PlayerType];

        SpecialSkillPlayerStart();

        var tween = DOTween.Sequence();

        tween.AppendCallback(SpecialSkillPlayerStart);
        tween.AppendInterval(SpecialSkillStartDuration);
        tween.AppendCallback(() => SpecialSkillPlayerUltimateStart(level));

        tween.AppendInterval(SpecialSkillEffectDelayDuration);
        tween.AppendCallback(() => SpecialSkillPlayerUltimateEffect(level));

        if (GamePrefs.PlayerType == PlayerType.Clex)
        {
            tween.AppendInterval(SpecialSkillDuration * ClexSpecialSkillStartFactor);
            tween.AppendCallback(SpecialSkillClexStart);
            tween.AppendInterval(SpecialSkillDuration * ClexSpecialSkillDurationFactor);
            tween.AppendCallback(SpecialSkillClexEnd);
            tween.AppendInterval(SpecialSkillDuration * (1 - ClexSpecialSkillStartFactor - ClexSpecialSkillDurationFactor));
        }
        else
        {
            tween.AppendInterval(SpecialSkillDuration);
        }
        
        tween.AppendInterval(SpecialSkillEndDuration);
        tween.AppendCallback(SpecialSkillPlayerEnd);

        return tween;
    }

    private void SpecialSkillPlayerStart()
    {
        _player.Transform.localPosition = Vector3.zero;
        _player.SetTrigger(TriggerHelper.Stand);
    }

    /// <summary>
    /// Only non-hero characters have their animation speed set from SkillGameSpeed.
    /// </summary>
    private void SpecialSkillPlayerUltimateStart(int level)
    {
        _player.SetTrigger(TriggerHelper.Skill);
        if (!GamePrefs.PlayerType.IsHero())
        {
            _player.AnimSpeed= _config.SkillGameSpeed;
        }
    }

    /// <summary>
    /// The sound is offset from SoundID.AlexSkill01 by level - 1, so level 2 plays the next SoundID
    /// value. PlayerType.Alex takes its effect by level - 1 and PlayerType.Dlex from its hero
    /// config. PlayerType.Clex attaches a hidden laser to a shoulder child, which
    /// SpecialSkillClexStart shows later.
    /// </summary>
    private void SpecialSkillPlayerUltimateEffect(int level)
    {
        SoundManager.PlaySound(SoundID.AlexSkill01 + level - 1);

        GameObject prefab = null;

        switch (GamePrefs.PlayerType)
        {
            case PlayerType.Alex:
                prefab = _config.SpecialSkillAttackEffects[level-1];
                break;
            case PlayerType.Dlex:
                prefab = SingletonScriptableObject<ShopConfig>.Instance.GetHeroConfig(PlayerType.Dlex).SkillAttackEffect;
                break;
            case PlayerType.Clex:
                GameObject laserPreview = (SingletonScriptableObject<ShopConfig>.Instance.GetHeroConfig(PlayerType.Clex) as ClexConfig).SkillData.LaserPreview;
                // Finds the shoulder by walking the named child path under the player model, so
                // the laser follows the arm.
                var shoulder = _player.Transform.GetChild("All", "BodyAll", "Shoulder_R_1");
                _skillObj = laserPreview.CreateLocal(shoulder);

                SetObjectInsideMask(_skillObj.gameObject);
                _skillObj.gameObject.SetActive(false);
                break;
        }

        if (prefab != null)
        {
            var effect = prefab.CreateLocal(_player.Transform).transform;
            effect.SetParent(_effectRoot);
            SetObjectInsideMask(effect.gameObject);
        }
    }

    /// <summary>
    /// Resets the player entity, returns it to standing and destroys any laser left from this loop.
    /// </summary>
    private void SpecialSkillPlayerEnd()
    {
        _player.Reset();
        _player.SetTrigger(TriggerHelper.Stand);

        if (_skillObj != null)
        {
            GameObject.Destroy(_skillObj);
        }
    }
    
    private void SpecialSkillClexStart()
    {
        if (_skillObj != null)
        {
            _skillObj.gameObject.SetActive(true);
        }
    }
    
    private void SpecialSkillClexEnd()
    {
        if (_skillObj != null)
        {
            _skillObj.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// For PlayerType.Clex the first wolf is hit at 1 + 0.6 × duration and the second at 1 + 0.4 ×
    /// duration; other characters hit both at 1 + duration. Each wolf walks from ±300 to ±150 over
    /// exactly its hit time. Insert places each hit callback, the 0.8 s knockback jump out to ±350
    /// and the 0.5 s ±90 degree spin at that absolute time. With a 0.6 s duration, both wolves are
    /// hit at 1.6 s.
    /// </summary>
    private Sequence SpecialSkillEnemyTween()
    {
        if (GamePrefs.PlayerType == PlayerType.Clex)
        {
            SpecialSkillWolf1HitDelay = SpecialSkillDuration * 0.6f;
            SpecialSkillWolf2HitDelay = SpecialSkillDuration * 0.4f;
        }
        else
        {
            SpecialSkillWolf1HitDelay = SpecialSkillDuration;
            SpecialSkillWolf2HitDelay = SpecialSkillDuration;
        }

        SpecialSkillEnemyStart();

        var tween = DOTween.Sequence();

        tween.AppendCallback(SpecialSkillEnemyStart);
        tween.Append(_wolf1Transform.DOLocalMoveX(-150f, SpecialSkillStartDuration + SpecialSkillWolf1HitDelay).SetEase(Ease.Linear));
        tween.Join(_wolf2Transform.DOLocalMoveX(150f, SpecialSkillStartDuration + SpecialSkillWolf2HitDelay).SetEase(Ease.Linear));

        float wolf1HitTime = SpecialSkillStartDuration + SpecialSkillWolf1HitDelay;
        float wolf2HitTime = SpecialSkillStartDuration + SpecialSkillWolf2HitDelay;

        tween.InsertCallback(wolf1HitTime, SpecialSkillEnemyHit1);
        tween.InsertCallback(wolf2HitTime, SpecialSkillEnemyHit2);
        tween.Insert(wolf1HitTime, _wolf1Transform.DOLocalJump(Vector3.left * 350f, 180f, 1, 0.8f).SetEase(Ease.Linear));
        tween.Insert(wolf2HitTime, _wolf2Transform.DOLocalJump(Vector3.right * 350f, 180f, 1, 0.8f).SetEase(Ease.Linear));
        tween.Insert(wolf1HitTime, _wolf1Transform.DORotate(new Vector3(0, 0, 90f), .5f).SetEase(Ease.Linear));
        tween.Insert(wolf2HitTime, _wolf2Transform.DORotate(new Vector3(0, 0, -90f), .5f).SetEase(Ease.Linear));

        return tween;
    }

    private void SpecialSkillEnemyStart()
    {
        _wolf1Transform.localPosition = new Vector3(-300f, 0f);
        _wolf1Transform.SetDirection(HDirection.Right);

        _wolf2Transform.localPosition = new Vector3(300f, 0f);
        _wolf2Transform.SetDirection(HDirection.Left);

        _wolf1.Reset();
        _wolf2.Reset();

        _wolf1.SetTrigger(TriggerHelper.WalkAttack);
        _wolf2.SetTrigger(TriggerHelper.WalkAttack);
    }

    /// <summary>
    /// PlayerType.Dlex adds a stone effect at local (-150, 0) facing left, beside the first wolf's
    /// hit point.
    /// </summary>
    private void SpecialSkillEnemyHit1()
    {
        _wolf1.PlayHitColorEffect();
        if (GamePrefs.PlayerType == PlayerType.Dlex)
        {
            var stoneEffect = (SingletonScriptableObject<ShopConfig>.Instance.CostumeConfig.GetHeroConfig(PlayerType.Dlex) as DlexConfig).SkillData.StoneEffect;
            CreateDlexStoneEffect(stoneEffect, Vector3.left * 150f, HDirection.Left);
        }
        _wolf1.SetTrigger(TriggerHelper.Stun1);
    }

    private void SpecialSkillEnemyHit2()
    {
        _wolf2.PlayHitColorEffect();
        if (GamePrefs.PlayerType == PlayerType.Dlex)
        {
            var stoneEffect = (SingletonScriptableObject<ShopConfig>.Instance.CostumeConfig.GetHeroConfig(PlayerType.Dlex) as DlexConfig).SkillData.StoneEffect;
            CreateDlexStoneEffect(stoneEffect, Vector3.right * 150f, HDirection.Right);
        }
        _wolf2.SetTrigger(TriggerHelper.Stun2);
    }
    #endregion

    /// <summary>
    /// The position is set again after reparenting so the effect sits at that local position inside
    /// _effectRoot. The mask processing is the same as in SetObjectInsideMask.
    /// </summary>
    private void CreateDlexStoneEffect(GameObject prefab, Vector3 position, HDirection direction)
    {
        var fx = prefab.CreateWithLocal(position, direction);
        fx.transform.SetParent(_effectRoot);
        fx.transform.localPosition = position;

        EffectManager.ProsessMaskEffectParticleSystem(fx);
        EffectManager.ProsessMaskEffectSpriteRenderer(fx);
    }

    #endregion
}
