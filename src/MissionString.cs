/// <summary>
/// 任务相关的文字。
/// </summary>
public static class MissionString
{
    public static string MissionAcceptPos = "Go to the mission mark on the map to take the mission.";

    // 以下每张表按任务 ID 排，每个任务 ID 一项（Data/MissionMain、Data/MissionBranch）
    public static string[] MissionMainTitle = {
        "Trouble at the Bar",
        "High Noon",
        "Canyon Cleanup",
    };

    /// <summary>
    /// Read with the same mission ID as MissionMainTitle, so a new main mission needs an entry
    /// appended to every main array in the same order.
    /// </summary>
    public static string[] MissionMainDescribe = {
        "Ride to the bar and drive out the bandit who took it over.",
        "The sheriff's deputy wants a quick-draw duel. Win it.",
        "An outlaw gang holds the canyon. Take down every last one of them.",
    };

    /// <summary>
    /// Empty entries still hold a place, so later IDs keep their index. Reading past the end throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static string[] SpecialMissionMainDescibe1 = {
        "",
        "Win 300 gold in the duel",
        "",
    };

    /// <summary>
    /// Every entry here is empty, but the array still matches the title count.
    /// </summary>
    public static string[] SpecialMissionMainDescibe2 = {
        "",
        "",
        "",
    };

    /// <summary>
    /// The branch arrays follow the same layout but are indexed by branch-mission ID, so they must
    /// track the rows of Data/MissionBranch.
    /// </summary>
    public static string[] MissionBranchTitle = {
        "Bottle Shooting",
        "Blackjack Night",
        "Horse Thieves",
    };

    public static string[] MissionBranchDescribe = {
        "Show the town you can shoot: take a turn at the shooting practice.",
        "Beat the dealer at twenty-one.",
        "Catch the thieves who ran off with the ranch's horses.",
    };

    public static string[] SpecialMissionBranchDescibe1 = {
        "Hit 5 targets in a row",
        "Win 500 gold at the table",
        "",
    };

    public static string[] SpecialMissionBranchDescibe2 = {
        "Reach round 5",
        "Play 3 hands",
        "",
    };

    // 每日任务，按 ID（Data/DailyMission）
    public static string[] DailyMissionTitle = {
        "Play a quick-draw duel",
        "Take a turn at the shooting practice",
        "Play 3 hands of blackjack",
    };
}
