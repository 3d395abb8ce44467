// Stand-in for NGUI's UIPanel: the clipped area a scroll view moves. Nothing is drawn; a change of the
// clip offset is told to onClipMove, as NGUI does.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public delegate void OnClippingMoved(UIPanel panel);

    public OnClippingMoved onClipMove;

    Vector2 mClipOffset;

    /// <summary>The clip region's centre in the panel's local space.</summary>
    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set
        {
            if (mClipOffset == value) return;
            mClipOffset = value;
            if (onClipMove != null) onClipMove(this);
        }
    }

    public Transform cachedTransform { get { return transform; } }

    /// <summary>The size of the clip region (the view), as the inspector sets it.</summary>
    public float width = 100f;
    public float height = 100f;
}
