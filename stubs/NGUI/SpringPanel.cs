// Stand-in for NGUI's SpringPanel: eases a scroll view's panel to a position in real time (dialogs stop
// game time), moving its clip offset the other way as a drag does, then stops.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    float mLast = -1f;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.mLast = -1f;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        float now = Time.realtimeSinceStartup;
        float delta = mLast < 0f ? 0f : Mathf.Min(now - mLast, 1f);
        mLast = now;
        // NGUI's SpringLerp: a step of strength / 1000 towards the target for each millisecond
        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.Lerp(before, target, 1f - Mathf.Pow(1f - 0.001f * strength, delta * 1000f));
        if ((after - target).sqrMagnitude < 0.01f)
        {
            after = target;
            enabled = false;
        }
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        panel.clipOffset -= (Vector2)(after - before);
    }
}
