/*
 * Plays a window's entrance and exit on real time, so it still runs when the time scale is 0. Show
 * records the animation type and the exit callback, then plays from 0 to 1. Hide plays from 1 to
 * 0, or jumps straight to 0 and calls the exit callback when asked to be immediate or when the
 * object is inactive. Both stop any running animation first, so only the latest one keeps
 * advancing and calls back.
 */
using System.Collections;
using UnityEngine;

public enum UIAnimationType
{
    Alpha_Scale,
}

/// <summary>
/// 窗口的进出动画。Alpha_Scale 在真实时间里把透明度和缩放从 0 拉到 1（出场反过来），
/// 因为对话框打开时 time scale 是 0。结束后调用回调，回调可以为 null。
/// </summary>
public class UI_AnimationCtrl : MonoBehaviour
{
    public delegate void AnimationCallBack();

    public float duration = 0.2f;
    public float alpha = 1f;

    private UIAnimationType animationType;
    /// <summary>
    /// Stored by Show and used by both Hide paths, so the exit callback must be set by a Show
    /// before any Hide.
    /// </summary>
    private AnimationCallBack outFinished;

    public void Show(UIAnimationType type, AnimationCallBack inFinished, AnimationCallBack outFinished)
    {
        animationType = type;
        this.outFinished = outFinished;
        StopAllCoroutines();
        StartCoroutine(Play(0f, 1f, inFinished));
    }

    public void Hide()
    {
        Hide(false);
    }

    /// <summary>
    /// immediately 为 true 时不播出场动画，直接回调。
    /// </summary>
    public void Hide(bool immediately)
    {
        StopAllCoroutines();
        // An inactive object cannot run a coroutine, so this branch finishes the exit
        // synchronously instead.
        if (immediately || !gameObject.active)
        {
            SetAmount(0f);
            if (outFinished != null)
            {
                outFinished();
            }
            return;
        }
        StartCoroutine(Play(1f, 0f, outFinished));
    }

    private IEnumerator Play(float from, float to, AnimationCallBack finished)
    {
        float startTime = Time.realtimeSinceStartup;
        SetAmount(from);
        // With duration 0.2, a frame 0.1 s in sets 0.5. Lerp clamps, so a late frame never
        // overshoots. A duration of 0 or less skips the loop.
        while (Time.realtimeSinceStartup - startTime < duration)
        {
            yield return null;
            SetAmount(Mathf.Lerp(from, to, (Time.realtimeSinceStartup - startTime) / duration));
        }
        // Lands exactly on the target, whatever the frame timing was.
        SetAmount(to);
        if (finished != null)
        {
            finished();
        }
    }

    private void SetAmount(float amount)
    {
        if (animationType == UIAnimationType.Alpha_Scale)
        {
            alpha = amount;
            transform.localScale = Vector3.one * amount;
        }
    }
}
