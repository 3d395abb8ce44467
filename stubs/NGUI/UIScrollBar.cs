// Stand-in for NGUI's UIScrollBar: nothing is drawn; value (0 to 1) is where the thumb sits. Setting it, as a
// drag or the code does, calls onChange, the handler the inspector wires to the bar (On Value Change).
using System.Collections.Generic;
using UnityEngine;

public class UIScrollBar : MonoBehaviour, ICloneHook
{
    public delegate void OnValueChange();

    public OnValueChange onChange;

    float mValue = 1f;

    /// <summary>A drag sends its handler every move, even one to where the thumb already is: so does each set
    /// here, while the bar is active.</summary>
    public float value
    {
        get { return mValue; }
        set
        {
            mValue = Mathf.Clamp01(value);
            if (onChange != null && gameObject.active) onChange();
        }
    }

    /// <summary>A copy of a prefab calls the copy of the script its handler was on.</summary>
    public void OnCloned(Dictionary<Object, Object> map)
    {
        Object target;
        if (onChange != null && onChange.Target is Object && map.TryGetValue((Object)onChange.Target, out target))
            onChange = (OnValueChange)System.Delegate.CreateDelegate(typeof(OnValueChange), target, onChange.Method);
    }
}
