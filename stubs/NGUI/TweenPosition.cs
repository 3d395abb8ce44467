// Stand-in for NGUI's TweenPosition: nothing moves; it keeps whether it plays (enabled).
using UnityEngine;

public class TweenPosition : MonoBehaviour
{
    public void PlayForward() { enabled = true; }

    public void ResetToBeginning() { }
}
