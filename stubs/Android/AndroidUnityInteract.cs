// Stand-in for the Android side of the game (ads, analytics, rating, server time). Nothing is shown or
// sent: each call keeps the plain state it implies and logs what it would do.
using UnityEngine;

public static class AndroidUnityInteract
{
    public enum FeatureViewPosType { TOP, MIDDLE, BOTTOM }

    static bool fullScreenSmallShowing;
    static float fullScreenShownAt = -1000f;
    static bool featureViewShowing;

    public static bool IsFeatureViewShowing() { return featureViewShowing; }

    public static void Rating()
    {
        Debug.Log("android: Rating (store rating page)");
    }

    public static void showFeatureView(FeatureViewPosType pos)
    {
        featureViewShowing = true;
        Debug.Log("android: showFeatureView " + pos);
    }

    public static void hideFeatureView()
    {
        featureViewShowing = false;
        Debug.Log("android: hideFeatureView");
    }

    /// <summary>Seconds since a full-screen ad last showed.</summary>
    public static float GetShowFullScreenLastTimeDuration()
    {
        return Time.realtimeSinceStartup - fullScreenShownAt;
    }

    public static void showFullScreenSmall()
    {
        fullScreenSmallShowing = true;
        fullScreenShownAt = Time.realtimeSinceStartup;
        Debug.Log("android: showFullScreenSmall");
    }

    public static bool isFullScreenSmallShowing() { return fullScreenSmallShowing; }

    public static void hideFullScreenSmall()
    {
        fullScreenSmallShowing = false;
        Debug.Log("android: hideFullScreenSmall");
    }

    /// <summary>A new run of the stand-in.</summary>
    public static void Reset()
    {
        fullScreenSmallShowing = false;
        featureViewShowing = false;
        fullScreenShownAt = -1000f;
    }
}
