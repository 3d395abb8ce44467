/// <summary>
/// 任务相关窗口里显示的是哪一个。
/// </summary>
public enum MissionRelateWindows
{
    MissionAccept,
    /// <summary>
    /// MissionEntity shows this one when a matching minigame is won.
    /// </summary>
    MissionSuccess,
    MissionFailed_Retry,
    MissionFailed_RetryContinue,
    MissionGiveUp,
}
