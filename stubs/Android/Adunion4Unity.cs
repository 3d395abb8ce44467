// Stand-in for the ad union's video icons on the Android side: keeps whether an icon shows and logs.
using UnityEngine;

public class Adunion4Unity
{
    public static readonly Adunion4Unity Instance = new Adunion4Unity();

    public static bool needVideoIcon;
    public static bool needVideoIcon2;

    public bool videoIconShowing;

    public void HiddenVideoIcon()
    {
        videoIconShowing = false;
        Debug.Log("android: HiddenVideoIcon");
    }

    public void ShowVideoIcon()
    {
        videoIconShowing = true;
        Debug.Log("android: ShowVideoIcon");
    }

    public void ShowVideoIcon2()
    {
        videoIconShowing = true;
        Debug.Log("android: ShowVideoIcon2");
    }
}
