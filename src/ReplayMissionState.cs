/// <summary>
/// 重玩任务列表正在显示哪一页。
/// </summary>
public enum ReplayMissionState
{
    Null,
    ShowingMainMission,
    ShowingSideMission,
    ShowingDailyMission,
}
