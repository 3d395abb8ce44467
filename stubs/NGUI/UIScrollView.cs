// Stand-in for NGUI's UIScrollView: the direction its panel scrolls in; disabling it stops the scroll.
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
}
