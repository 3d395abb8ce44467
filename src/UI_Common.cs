/*
 * Holds the UI pieces that many windows share and switches three of them on and off by
 * UICommonType. Awake hides all three, so each stays hidden until a window asks for it. Only the
 * coin and gem bar takes the button callback.
 */
using UnityEngine;

public enum UICommonType
{
    Coin_Gem,
    MyJoystick,
    UICamerRotate,
}

public enum UICommonButtons
{
    GemAdd,
    GoldAdd,
}

/// <summary>
/// 各窗口共用的 UI：文字提示、金币宝石条和血条、示教、摇杆、转动视角的控件。
/// </summary>
public class UI_Common : MonoBehaviour
{
    public delegate void CommonButtonCallBack(UICommonButtons button);

    public UI_WordsHintAlpha uiWordHints;
    public UI_BackMoneyBlood uiBackMoneyBlood;
    public UI_Tutorial uiTutorial;
    public UI_Joystick uiJoystick;
    public GameObject uiCamerRotate;

    void Awake()
    {
        // HideCoinGem also clears any click callback.
        uiBackMoneyBlood.HideCoinGem();
        uiJoystick.gameObject.SetActiveRecursively(false);
        uiCamerRotate.SetActiveRecursively(false);
    }

    /// <summary>
    /// The callback is used only for Coin_Gem. Other types ignore it, and a value with no case does
    /// nothing.
    /// </summary>
    public void Show(UICommonType type, CommonButtonCallBack callBack)
    {
        switch (type)
        {
            case UICommonType.Coin_Gem:
                uiBackMoneyBlood.ShowCoinGem(callBack);
                break;
            case UICommonType.MyJoystick:
                uiJoystick.gameObject.SetActiveRecursively(true);
                break;
            case UICommonType.UICamerRotate:
                uiCamerRotate.SetActiveRecursively(true);
                break;
        }
    }

    public void Hide(UICommonType type)
    {
        switch (type)
        {
            case UICommonType.Coin_Gem:
                uiBackMoneyBlood.HideCoinGem();
                break;
            case UICommonType.MyJoystick:
                uiJoystick.gameObject.SetActiveRecursively(false);
                break;
            case UICommonType.UICamerRotate:
                uiCamerRotate.SetActiveRecursively(false);
                break;
        }
    }
}
