// Stand-in for the Android side's delayed full-screen and pause ads: keeps the pending ad and logs.
using UnityEngine;

public class AdVedioCallBack
{
    public static readonly AdVedioCallBack Instance = new AdVedioCallBack();

    public string pendingAd;

    public void ShowDelayFullScreen(string place)
    {
        pendingAd = place;
        Debug.Log("android: ShowDelayFullScreen " + place);
    }

    public void CancelPauseAd()
    {
        pendingAd = null;
        Debug.Log("android: CancelPauseAd");
    }
}
