/*
 * Counts periods in Time.time, so it halts while time scale is 0. ResetPeriodTime sets the period
 * and restarts the count, and IsTimeEnd holds once the elapsed time reaches the period. For
 * example, period 3 reset at time 10 ends at 13, and GetLeftTime at 14 gives -1.
 */
using UnityEngine;

/// <summary>
/// 按游戏时间计时（跟着 time scale 走，暂停时不走），和 FlexibleRealTimeRegulator 相对。
/// 关掉以后 IsTimeEnd 一直是 false，直到重新开始计时。
/// </summary>
public class FlexibleTimeRegulator
{
    private float periodTime;
    private float startTime;
    private bool isEnable = true;

    // 设定周期并从现在开始计时
    public void ResetPeriodTime(float period)
    {
        periodTime = period;
        ReEnableRegulator();
    }

    // 从现在起重新计时，周期不变
    public void ReEnableRegulator()
    {
        startTime = Time.time;
        isEnable = true;
    }

    public void DisableRegulator()
    {
        isEnable = false;
    }

    public bool IsTimeEnd()
    {
        return isEnable && Time.time - startTime >= periodTime;
    }

    // 本周期还剩的时间，过了时是负数
    public float GetLeftTime()
    {
        return periodTime - (Time.time - startTime);
    }
}
