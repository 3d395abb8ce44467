// Stand-in for the ad union's video icons on the Android side: logs what it would show.
using UnityEngine;

public class Adunion4Unity
{
    public static readonly Adunion4Unity Instance = new Adunion4Unity();

    public static bool needVideoIcon;
    public static bool needVideoIcon2;

    public void HiddenVideoIcon()
    {
        Debug.Log("android: HiddenVideoIcon");
    }

    public void ShowVideoIcon()
    {
        Debug.Log("android: ShowVideoIcon");
    }

    public void ShowVideoIcon2()
    {
        Debug.Log("android: ShowVideoIcon2");
    }
}
