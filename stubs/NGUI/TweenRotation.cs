// Stand-in for NGUI's TweenRotation: nothing moves; it keeps whether it plays (enabled).
using UnityEngine;

public class TweenRotation : MonoBehaviour
{
    public void PlayForward() { enabled = true; }

    public void ResetToBeginning() { }
}
