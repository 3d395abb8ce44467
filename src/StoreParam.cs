/// <summary>
/// 打开商店的参数：要买的币种，以及是谁打开了商店。
/// </summary>
public class StoreParam
{
    public PriceType priceType;
    public UIWindows whichCallMe;

    public StoreParam(PriceType _priceType, UIWindows _whichCallMe)
    {
        priceType = _priceType;
        whichCallMe = _whichCallMe;
    }
}
