using UnityEngine;

/// <summary>
/// 机器性能的判断。
/// </summary>
public static class GameSystemSetting
{
    // 内存不超过这么多 MB 的算很差的手机
    private const int VeryBadPhoneMemory = 512;

    public static bool IsVeryBadPhone()
    {
        return SystemInfo.systemMemorySize <= VeryBadPhoneMemory;
    }
}
