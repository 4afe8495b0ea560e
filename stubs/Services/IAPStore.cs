// Stand-in for the app store's in-app purchase service (Unity IAP over Google Play and App Store billing).
// It answers unpaid: a purchase fails on the next frame, as a store's answer comes later. It knows no prices.
using DG.Tweening;

public static class IAPStore
{
    public static string GetPriceString(string productId)
    {
        return "";
    }

    public static void BuyProduct(string productId)
    {
        DOVirtual.DelayedCall(0f, () =>
        {
            Messenger.Broadcast(EventID.IAPPurchaseFailed, productId);
            Messenger.Broadcast(EventID.IAPFinish);
        });
    }
}
