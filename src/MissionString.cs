/// <summary>
/// 任务相关的文字。
/// </summary>
public static class MissionString
{
    public static string MissionAcceptPos = "Go to the mission mark on the map to take the mission.";
}
