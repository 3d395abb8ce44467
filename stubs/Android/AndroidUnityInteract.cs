// Stand-in for the Android side of the game (ads, analytics, rating, server time). Nothing is shown or
// sent: each call keeps the plain state it implies and logs what it would do.
using UnityEngine;

public static class AndroidUnityInteract
{
    public enum FeatureViewPosType { TOP, MIDDLE, BOTTOM }

    /// <summary>Analytics events.</summary>
    public enum FlurryType
    {
        main_quest_win, main_quest_lose, main_quest_giveup,
        side_quest_win, side_quest_lose, side_quest_giveup,
        draw_gamea_play, draw_gamea_result, draw_gameb_play, draw_gameb_result, draw_gamec_play, draw_gamec_result,
        shoot_game_play, shoot_game_result,
        blackjack_game_play, blackjack_game_win, blackjack_game_lose, blackjack_game_push, blackjack_game_insurance,
    }

    public delegate void UnityAdsCallBack();

    static bool serveTimeReady;
    static System.DateTime serveTime;
    static float serveTimeAt;

    static bool fullScreenSmallShowing;
    static float fullScreenShownAt = -1000f;

    public static void Rating()
    {
        Debug.Log("android: Rating (store rating page)");
    }

    public static void showFeatureView(FeatureViewPosType pos)
    {
        Debug.Log("android: showFeatureView " + pos);
    }

    public static void hideFeatureView()
    {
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

    /// <summary>A full-screen ad may show once a minute has passed since the last.</summary>
    public static bool CanShowFullScreen()
    {
        return GetShowFullScreenLastTimeDuration() >= 60f;
    }

    public static void FlurryTouched(FlurryType type, int value)
    {
        Debug.Log("android: FlurryTouched " + type + " " + value);
    }

    /// <summary>The rewarded video is always ready.</summary>
    public static bool IsUnityAdsReady() { return true; }

    /// <summary>Calls back as if the video was watched to its end.</summary>
    public static void ShowUnityAds(UnityAdsCallBack callBack)
    {
        Debug.Log("android: ShowUnityAds (watched)");
        if (callBack != null) callBack();
    }

    /// <summary>Asks the server's time: here this machine's clock, known from then on.</summary>
    public static void ResetServeTime()
    {
        serveTime = System.DateTime.Now;
        serveTimeAt = Time.realtimeSinceStartup;
        serveTimeReady = true;
        Debug.Log("android: ResetServeTime");
    }

    public static bool IsServeTimeReady() { return serveTimeReady; }

    /// <summary>The server's time now, once known.</summary>
    public static System.DateTime GetServeTime()
    {
        return serveTime.AddSeconds(Time.realtimeSinceStartup - serveTimeAt);
    }

    /// <summary>A new run of the stand-in.</summary>
    public static void Reset()
    {
        serveTimeReady = false;
        fullScreenSmallShowing = false;
        fullScreenShownAt = -1000f;
    }

    public static void FlurryTouched(FlurryType type)
    {
        Debug.Log("android: FlurryTouched " + type);
    }
}
