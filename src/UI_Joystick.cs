using UnityEngine;

/// <summary>
/// 屏幕摇杆：开始、按住、结束时把上一个和当前的位置交给设置的回调。
/// </summary>
public class UI_Joystick : MonoBehaviour
{
    public delegate void JoystickCallBack(Vector2 preJoystickPos, Vector2 joystickPos);

    private JoystickCallBack onStart;
    private JoystickCallBack onHolding;
    private JoystickCallBack onEnd;

    public void SetJoystickStart(JoystickCallBack callBack)
    {
        onStart = callBack;
    }

    public void SetJoystickHolding(JoystickCallBack callBack)
    {
        onHolding = callBack;
    }

    public void SetJoystickEnd(JoystickCallBack callBack)
    {
        onEnd = callBack;
    }
}
