/// <summary>
/// 价格用的货币。UI_MissionFailed 不设它的 priceType，所以第一个（宝石）就是续命的货币。
/// </summary>
public enum PriceType
{
    Gem,
    Gold,
    /// <summary>
    /// Null comes last, so a field that is never set holds Gem (0), not Null.
    /// </summary>
    Null,
}

/// <summary>
/// 打开商店（买金币、宝石）的参数：要买哪种货币，从哪个窗口来。
/// </summary>
public class StoreParam
{
    public PriceType priceType;
    public UIWindows whichCall;

    public StoreParam(PriceType _priceType, UIWindows _whichCall)
    {
        priceType = _priceType;
        whichCall = _whichCall;
    }

    // 商店不在这部分代码里，UI_Manage 只把请求写进日志
    public override string ToString()
    {
        // Enum values print by name, for example "StoreParam Gem PlayingUI".
        return "StoreParam " + priceType + " " + whichCall;
    }
}
