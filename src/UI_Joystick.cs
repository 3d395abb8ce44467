/*
 * Turns NGUI press and drag events on this object into an accumulated stick offset and reports it
 * to three optional callbacks. Each callback receives the offset from before the event and the
 * offset after it.
 */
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

    /// <summary>
    /// Guards OnDrag and release, so drags or a release without a prior press report nothing.
    /// </summary>
    private bool pressed;
    private Vector2 joystickPos;

    // NGUI 的按下与松开：按下时摇杆从中心开始，松开时结束
    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            pressed = true;
            // Each press starts again from the centre. Start and end pass the same offset twice.
            joystickPos = Vector2.zero;
            if (onStart != null)
            {
                onStart(joystickPos, joystickPos);
            }
        }
        else if (pressed)
        {
            pressed = false;
            if (onEnd != null)
            {
                onEnd(joystickPos, joystickPos);
            }
        }
    }

    // NGUI 的拖动：按住时摇杆移动 delta
    void OnDrag(Vector2 delta)
    {
        if (!pressed)
        {
            return;
        }
        // For example, an offset of (10,0) with a delta of (5,-3) calls holding with (10,0) and
        // (15,-3).
        Vector2 pre = joystickPos;
        joystickPos += delta;
        if (onHolding != null)
        {
            onHolding(pre, joystickPos);
        }
    }
}
