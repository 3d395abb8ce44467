// Stand-in for NGUI's UICenterOnChild: centres one child of its object in the scroll view's panel.
// NGUI springs the panel there over a few frames; here it is moved at once.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    GameObject mCenteredObject;

    public GameObject centeredObject { get { return mCenteredObject; } }

    /// <summary>Centres the active child nearest the panel's centre.</summary>
    public void Recenter()
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        Vector3 center = panel.cachedTransform.TransformPoint(panel.clipOffset);
        Transform closest = null;
        float min = float.MaxValue;
        foreach (Transform t in transform)
        {
            if (!t.gameObject.active) continue;
            float sqrDist = (t.position - center).sqrMagnitude;
            if (sqrDist < min)
            {
                min = sqrDist;
                closest = t;
            }
        }
        if (closest != null) CenterOn(closest);
    }

    /// <summary>Moves the panel so that the target sits at the centre of its clip region: the panel's
    /// position goes one way and its clip offset the other, as a scroll does.</summary>
    public void CenterOn(Transform target)
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        UIScrollView scrollView = panel.GetComponent<UIScrollView>();
        mCenteredObject = target.gameObject;
        Vector3 offset = panel.cachedTransform.InverseTransformPoint(target.position) - (Vector3)panel.clipOffset;
        if (scrollView.movement == UIScrollView.Movement.Horizontal) offset.y = 0f;
        else if (scrollView.movement == UIScrollView.Movement.Vertical) offset.x = 0f;
        offset.z = 0f;
        panel.cachedTransform.localPosition -= offset;
        panel.clipOffset += (Vector2)offset;
    }
}
