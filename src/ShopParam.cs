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

    public ShopParam(ShopWindow win, UIWindows which, object _extraParam = null)
    {
        window = win;
        whichCall = which;
        extraParam = _extraParam;
    }
}
