// 商店窗口的页
public enum ShopWindow
{
    Weapon,
}

public struct ShopParam
{
    public ShopWindow window;
    public UIWindows whichCall;
    public object extraParam;

    /// <summary>
    /// extraParam is optional and left out of ToString, so a log line shows only the page and the
    /// caller.
    /// </summary>
    public ShopParam(ShopWindow win, UIWindows which, object _extraParam = null)
    {
        window = win;
        whichCall = which;
        extraParam = _extraParam;
    }

    // 商店不在这部分代码里，UI_Manage 只把请求写进日志
    public override string ToString()
    {
        return "ShopParam " + window + " " + whichCall;
    }
}
