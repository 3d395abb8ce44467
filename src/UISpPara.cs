// 射击练习的窗口类型
public enum ShootPracticeWindows
{
    /// <summary>
    /// Setting 0 makes Ready2Enter the value of any unset field.
    /// </summary>
    Ready2Enter = 0,
    Shooting,
    GameOver,
}

// 射击练习界面切换参数
public class UISpPara
{
    public ShootPracticeWindows showWhich;
    public UIWindows whichCallMe;        // 显示时由谁调用
    /// <summary>
    /// Leaves showWhich at Ready2Enter and whichCallMe at its default.
    /// </summary>
    public UISpPara()
    { }
    public UISpPara(ShootPracticeWindows _windows, UIWindows _whichCall)
    {
        showWhich = _windows;
        whichCallMe = _whichCall;
    }
}
