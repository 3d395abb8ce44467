// Stand-in for the Android side's delayed full-screen and pause ads: logs what it would show.
using UnityEngine;

public class AdVedioCallBack
{
    public static readonly AdVedioCallBack Instance = new AdVedioCallBack();

    public void ShowDelayFullScreen(string place)
    {
        Debug.Log("android: ShowDelayFullScreen " + place);
    }

    public void CancelPauseAd()
    {
        Debug.Log("android: CancelPauseAd");
    }
}
