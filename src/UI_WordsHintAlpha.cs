/*
 * Shows a line of text that fades and then hides itself, all on real time. Appear fades in over
 * the first fifth of the given time and holds. Disappear fades out over the whole time. A new call
 * restarts the fade from its own starting alpha.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 一行会淡入淡出的文字提示，显示完就隐藏。时间按真实时间算，暂停时也能播。
/// </summary>
public class UI_WordsHintAlpha : MonoBehaviour
{
    public UILabel lWords;

    // 淡入，显示 time 秒后隐藏
    public void PlayAppearAni(string words, float time)
    {
        lWords.text = words;
        PlayAppearAni(time);
    }

    // 用自己现有的文字
    public void PlayAppearAni(float time)
    {
        Play(0f, 1f, time);
    }

    // 立刻显示，然后在 time 秒内淡出并隐藏
    public void PlayDisappearAni(string words, float time)
    {
        lWords.text = words;
        Play(1f, 0f, time);
    }

    public void PlayDisappearAni(string words)
    {
        PlayDisappearAni(words, 2f);
    }

    private void Play(float from, float to, float time)
    {
        gameObject.SetActiveRecursively(true);
        // Stops the previous fade so two coroutines never fight over the alpha or the hiding.
        StopAllCoroutines();
        StartCoroutine(Fade(from, to, time));
    }

    // 透明度在前一段时间里从 from 变到 to（淡入用五分之一，淡出用全部），到时隐藏
    private IEnumerator Fade(float from, float to, float time)
    {
        // For example, an appear with time 1 fades in over 0.2 s, then stays at 1 until 1 s,
        // because Lerp clamps. A disappear with time 2 fades over the full 2 s.
        float fadeTime = to > from ? time / 5f : time;
        float startTime = Time.realtimeSinceStartup;
        lWords.alpha = from;
        while (Time.realtimeSinceStartup - startTime < time)
        {
            yield return null;
            lWords.alpha = Mathf.Lerp(from, to, (Time.realtimeSinceStartup - startTime) / fadeTime);
        }
        // Hides at the end in both directions, including after an appear.
        gameObject.SetActiveRecursively(false);
    }
}
