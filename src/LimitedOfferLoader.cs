/// <summary>
/// 限时特惠礼包。礼包要花钱买，买过就不再弹；这里没有支付，礼包从没被买下，所以总可以弹。
/// </summary>
public static class LimitedOfferLoader
{
    /// <summary>
    /// Returns true on every call, so the offer may be shown each time it is checked.
    /// </summary>
    public static bool CanShowSpecialOffer()
    {
        return true;
    }
}
