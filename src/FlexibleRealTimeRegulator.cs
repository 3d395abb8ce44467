using UnityEngine;

/// <summary>
/// Tells when a period of real time has passed, so it keeps counting while time scale is 0.
/// A struct, so a field works without being constructed: its period is then 0 and it is always at its end.
/// </summary>
public struct FlexibleRealTimeRegulator
{
    private float periodTime;
    private float startTime;

    public void ResetPeriodTime(float period)
    {
        periodTime = period;
        startTime = Time.realtimeSinceStartup;
    }

    // 从现在起重新计时，周期不变
    public void ReEnableRegulator()
    {
        startTime = Time.realtimeSinceStartup;
    }

    public bool IsTimeEnd()
    {
        return Time.realtimeSinceStartup - startTime >= periodTime;
    }
}
