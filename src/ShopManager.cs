using UnityEngine;

/// <summary>
/// The shop screen. While it is in the scene, buying happens inside the shop.
/// </summary>
public class ShopManager : SimpleSingleton<ShopManager>
{
    [SerializeField]
    private ShopInspector _inspector;

    public event Callback<Tab> OnSwitchTab;

    public event Callback<bool> OnFocusItem;

    public Tab CurrentTab { get; private set; }

    public static ShopInspector Inspector => Instance._inspector;

    public static ShopSelectCharacter SelectCharacter => SimpleSingleton<ShopSelectCharacter>.Instance;

    /// <summary>
    /// In Start, as the inspector's first view may read the carousel.
    /// </summary>
    void Start()
    {
        _inspector.Init();
    }

    public void SwitchTab(Tab tab)
    {
        CurrentTab = tab;
        OnSwitchTab.SafeInvoke(tab);
    }

    public void UnfocusItem()
    {
        OnFocusItem.SafeInvoke(false);
    }

    public enum Tab
    {
        Skill,
        Costume,
        Misc,
        Character
    }

    public static ShopCostume ShopCostume => SimpleSingleton<ShopCostume>.Instance;

    public static ShopMisc ShopMisc => SimpleSingleton<ShopMisc>.Instance;
}
