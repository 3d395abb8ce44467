/// <summary>
/// 打开商店的参数：要买的货币，以及是哪个窗口打开的（关掉商店后回到那里）。
/// </summary>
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
        return priceType + ", " + whichCall;
    }
}
