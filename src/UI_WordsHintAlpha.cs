using System.Collections;
using UnityEngine;

/// <summary>
/// 一行会淡入淡出的文字提示。时间按真实时间算，暂停时也能播。
/// </summary>
public class UI_WordsHintAlpha : MonoBehaviour
{
    public UILabel lWords;

    // 淡入，然后一直显示
    public void PlayAppearAni(string words, float time)
    {
        lWords.text = words;
        PlayAppearAni(time);
    }

    // 用自己现有的文字淡入
    public void PlayAppearAni(float time)
    {
        gameObject.SetActiveRecursively(true);
        StopAllCoroutines();
        StartCoroutine(Fade(0f, 1f, time, false));
    }

    // 立刻显示，然后在 time 秒内淡出并隐藏
    public void PlayDisappearAni(string words, float time)
    {
        lWords.text = words;
        gameObject.SetActiveRecursively(true);
        StopAllCoroutines();
        StartCoroutine(Fade(1f, 0f, time, true));
    }

    public void PlayDisappearAni(string words)
    {
        PlayDisappearAni(words, 2f);
    }

    private IEnumerator Fade(float from, float to, float time, bool hideAtEnd)
    {
        float startTime = Time.realtimeSinceStartup;
        lWords.alpha = from;
        while (Time.realtimeSinceStartup - startTime < time)
        {
            yield return null;
            lWords.alpha = Mathf.Lerp(from, to, (Time.realtimeSinceStartup - startTime) / time);
        }
        lWords.alpha = to;
        if (hideAtEnd)
        {
            gameObject.SetActiveRecursively(false);
        }
    }
}
