/*
 * Turns a date-time into a whole day count by dividing ticks by TicksPerDay and dropping the
 * remainder, so 1.5 days of ticks is day 1.
 */
using System;

/// <summary>
/// 日子的计算：本机的日子和服务器的日子，都按天数计（从 0001-01-01 起）。
/// </summary>
public static class MathfVec
{
    public static int GetNativeDayTime()
    {
        return (int)(DateTime.Now.Ticks / TimeSpan.TicksPerDay);
    }

    // 服务器时间拿到之前没有意义，先看 ServeTimeReady
    public static int GetServeDayTime()
    {
        return (int)(AndroidUnityInteract.GetServeTime().Ticks / TimeSpan.TicksPerDay);
    }

    public static bool ServeTimeReady()
    {
        return AndroidUnityInteract.IsServeTimeReady();
    }
}
