using UnityEngine;

/// <summary>
/// The shop's misc tab, with the permanent purchases on sale.
/// </summary>
public class ShopMisc : SimpleSingleton<ShopMisc>
{
    /// <summary>
    /// One item for each Permanent, in the enum's order.
    /// </summary>
    [SerializeField]
    private GameObject[] _permanentItems = new GameObject[0];

    private void Start()
    {
        RefreshPermanentGroup();
    }

    /// <summary>
    /// Only what is not yet owned stays on sale.
    /// </summary>
    public void RefreshPermanentGroup()
    {
        for (int i = 0; i < _permanentItems.Length; i++)
        {
            _permanentItems[i].SetActive(!((Permanent)i).GetValue());
        }
    }
}
