// Stand-in for NGUI's UIGrid: lays its active children out in cells, in child order.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    /// <summary>The first child at the grid's origin, the next one cell right (down when Vertical), a new
    /// line after maxPerLine of them (0: all on one line).</summary>
    public void Reposition()
    {
        int x = 0;
        int y = 0;
        foreach (Transform t in transform)
        {
            if (!t.gameObject.active) continue;
            t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z);
            if (arrangement == Arrangement.Horizontal)
            {
                if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
            }
            else if (++y >= maxPerLine && maxPerLine > 0) { y = 0; ++x; }
        }
    }
}
