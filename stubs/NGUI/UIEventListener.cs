// Stand-in for NGUI's UIEventListener: the delegates a script hangs on an object; the host delivers clicks and presses through them.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }

    /// <summary>A click as NGUI would send it: nothing reaches an inactive object or a button that is not enabled.</summary>
    public static bool Click(GameObject go)
    {
        if (!Reaches(go)) return false;
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener != null && listener.onClick != null) listener.onClick(go);
        go.SendMessage("OnClick");
        return true;
    }

    public static bool Press(GameObject go, bool pressed)
    {
        if (!Reaches(go)) return false;
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener != null && listener.onPress != null) listener.onPress(go, pressed);
        go.SendMessage("OnPress", pressed);
        return true;
    }

    static bool Reaches(GameObject go)
    {
        if (!go.active) return false;
        UIButton button = go.GetComponent<UIButton>();
        return button == null || button.isEnabled;
    }
}
