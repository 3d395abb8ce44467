// 打开商店（买金币、宝石）的参数：买哪种货币，由哪个窗口打开
public class StoreParam
{
    public PriceType priceType;
    public UIWindows whichCall;

    public StoreParam(PriceType type, UIWindows which)
    {
        priceType = type;
        whichCall = which;
    }

    public override string ToString()
    {
        return priceType + " for " + whichCall;
    }
}
