// Stand-in for NGUI's UIScrollView: the direction its panel scrolls in (disabling it stops the scroll), the drag
// settings callers keep, whether the content outgrows the view, and the scroll back to the start.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted,
        Custom,
    }

    public Movement movement = Movement.Horizontal;

    public enum DragEffect
    {
        None,
        Momentum,
        MomentumAndSpring,
    }

    public delegate void OnDragNotification();

    public DragEffect dragEffect = DragEffect.MomentumAndSpring;

    /// <summary>Told when a drag of the content ends. The host never drags a scroll view.</summary>
    public OnDragNotification onDragFinished;

    /// <summary>Whether a drag springs the content back inside the view; kept, as nothing drags here.</summary>
    public bool ShouldRestrictWithinBounds = true;

    /// <summary>The content (its active widgets) is taller than the panel's view.</summary>
    public bool shouldMoveVertically
    {
        get
        {
            float left, right, bottom, top;
            return movement != Movement.Horizontal && ContentBox(out left, out right, out bottom, out top)
                && top - bottom > GetComponent<UIPanel>().height;
        }
    }

    /// <summary>Scrolls back to the start: the content's top edge to the view's top (its left edge to the
    /// view's left when it moves horizontally). The panel moves one way and its clip offset the other.</summary>
    public void ResetPosition()
    {
        float left, right, bottom, top;
        if (!ContentBox(out left, out right, out bottom, out top)) return;
        UIPanel panel = GetComponent<UIPanel>();
        Vector3 offset = Vector3.zero;
        if (movement != Movement.Horizontal) offset.y = top - (panel.clipOffset.y + panel.height / 2f);
        if (movement != Movement.Vertical) offset.x = left - (panel.clipOffset.x - panel.width / 2f);
        panel.cachedTransform.localPosition -= offset;
        panel.clipOffset += (Vector2)offset;
    }

    /// <summary>The box round the active widgets below, in this object's space: each widget its width and
    /// height about its position (scale left out). False when there is none.</summary>
    bool ContentBox(out float left, out float right, out float bottom, out float top)
    {
        left = bottom = float.MaxValue;
        right = top = float.MinValue;
        bool any = false;
        foreach (UIWidget w in GetComponentsInChildren<UIWidget>(false))
        {
            if (!w.gameObject.active) continue;
            any = true;
            Vector3 p = transform.InverseTransformPoint(w.transform.position);
            left = Mathf.Min(left, p.x - w.width / 2f);
            right = Mathf.Max(right, p.x + w.width / 2f);
            bottom = Mathf.Min(bottom, p.y - w.height / 2f);
            top = Mathf.Max(top, p.y + w.height / 2f);
        }
        return any;
    }
}
