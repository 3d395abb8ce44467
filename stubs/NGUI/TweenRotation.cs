// Stand-in for NGUI's TweenRotation: nothing moves; it keeps whether it plays (enabled) and its factor.
using UnityEngine;

public class TweenRotation : MonoBehaviour
{
    public float tweenFactor;

    public void PlayForward() { enabled = true; }

    public void ResetToBeginning() { tweenFactor = 0f; }
}
