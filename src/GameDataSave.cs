/*
 * Keeps saved settings, currencies, mission flags, tutorial flags and day markers in PlayerPrefs,
 * reading the key on every get and writing it on every set, with nothing cached. Booleans are
 * stored as 1 or 0. When a key is absent the getter's default applies: music and effects on, 1000
 * gold, 20 gems, branch mission ID -1, and 0 or false for everything else. PlayerPrefs.Save is not
 * called here, so writing to disk is left to PlayerPrefs.
 */
using UnityEngine;

/// <summary>
/// 存档：每一项都是 PlayerPrefs 里同名的键。
/// </summary>
public static class GameDataSave
{
    // 是否弹过评分框
    public static bool ShowedRate
    {
        // Any stored value other than 1, such as 2, reads as false.
        get { return PlayerPrefs.GetInt("ShowedRate", 0) == 1; }
        set { PlayerPrefs.SetInt("ShowedRate", value ? 1 : 0); }
    }

    // 音乐开关
    public static bool IsMusicOn
    {
        // Default 1, so a fresh install starts with music on; AudioController reads this in Awake.
        get { return PlayerPrefs.GetInt("IsMusicOn", 1) == 1; }
        set { PlayerPrefs.SetInt("IsMusicOn", value ? 1 : 0); }
    }

    // 音效开关
    public static bool IsSFXOn
    {
        get { return PlayerPrefs.GetInt("IsSFXOn", 1) == 1; }
        set { PlayerPrefs.SetInt("IsSFXOn", value ? 1 : 0); }
    }

    // 新手示教是否完成
    public static bool HasPlayedTutorial
    {
        get { return PlayerPrefs.GetInt("HasPlayedTutorial", 0) == 1; }
        set { PlayerPrefs.SetInt("HasPlayedTutorial", value ? 1 : 0); }
    }

    // 金币
    public static int Gold
    {
        // A fresh install reads 1000 gold until the first write.
        get { return PlayerPrefs.GetInt("Gold", 1000); }
        set { PlayerPrefs.SetInt("Gold", value); }
    }

    // 宝石
    public static int Gem
    {
        get { return PlayerPrefs.GetInt("Gem", 20); }
        set { PlayerPrefs.SetInt("Gem", value); }
    }

    // 是否接了当前主线任务
    public static bool ReceivedCurMissionMain
    {
        // This and ReceivedCurMissionBranch can both be true; MissionCtrl then treats the branch
        // mission as the one in progress.
        get { return PlayerPrefs.GetInt("ReceivedCurMissionMain", 0) == 1; }
        set { PlayerPrefs.SetInt("ReceivedCurMissionMain", value ? 1 : 0); }
    }

    // 是否接了支线任务
    public static bool ReceivedCurMissionBranch
    {
        get { return PlayerPrefs.GetInt("ReceivedCurMissionBranch", 0) == 1; }
        set { PlayerPrefs.SetInt("ReceivedCurMissionBranch", value ? 1 : 0); }
    }

    // 当前主线任务
    public static int MissionMainID
    {
        // Default 0; MissionCtrl.InitNextMission moves it to the first unfinished main mission.
        get { return PlayerPrefs.GetInt("MissionMainID", 0); }
        set { PlayerPrefs.SetInt("MissionMainID", value); }
    }

    // 接了的支线任务
    public static int MissionBranchID
    {
        // -1 means no branch mission; MissionCtrl.AcceptMission writes the chosen ID.
        get { return PlayerPrefs.GetInt("MissionBranchID", -1); }
        set { PlayerPrefs.SetInt("MissionBranchID", value); }
    }

    // 免费复活计数的日子
    public static int FreeRevivalDayTime
    {
        get { return PlayerPrefs.GetInt("FreeRevivalDayTime", 0); }
        set { PlayerPrefs.SetInt("FreeRevivalDayTime", value); }
    }

    // 当天已用的免费复活次数
    public static int FreeRevivalTimesToday
    {
        get { return PlayerPrefs.GetInt("FreeRevivalTimesToday", 0); }
        set { PlayerPrefs.SetInt("FreeRevivalTimesToday", value); }
    }

    // 任务失败关闭放弃的示教
    public static bool HasPlayedCloseGiveUp
    {
        get { return PlayerPrefs.GetInt("HasPlayedCloseGiveUp", 0) == 1; }
        set { PlayerPrefs.SetInt("HasPlayedCloseGiveUp", value ? 1 : 0); }
    }

    // 任务失败买武器的示教
    public static bool HasPlayedBuyWeapon
    {
        get { return PlayerPrefs.GetInt("HasPlayedBuyWeapon", 0) == 1; }
        set { PlayerPrefs.SetInt("HasPlayedBuyWeapon", value ? 1 : 0); }
    }

    // 任务按钮缩放的示教
    public static bool HasPlayedMissionScale
    {
        get { return PlayerPrefs.GetInt("HasPlayedMissionScale", 0) == 1; }
        set { PlayerPrefs.SetInt("HasPlayedMissionScale", value ? 1 : 0); }
    }

    // 重玩任务的示教
    public static bool HasShowReplayTutorial
    {
        get { return PlayerPrefs.GetInt("HasShowReplayTutorial", 0) == 1; }
        set { PlayerPrefs.SetInt("HasShowReplayTutorial", value ? 1 : 0); }
    }

    // 支线任务说明
    public static bool HasShowSideQuestDes
    {
        get { return PlayerPrefs.GetInt("HasShowSideQuestDes", 0) == 1; }
        set { PlayerPrefs.SetInt("HasShowSideQuestDes", value ? 1 : 0); }
    }

    // 上次显示 VIP 窗口的日子
    public static int LastShowVipDayTime
    {
        get { return PlayerPrefs.GetInt("LastShowVipDayTime", 0); }
        set { PlayerPrefs.SetInt("LastShowVipDayTime", value); }
    }

    // 上次领 VIP 每日礼包的日子
    public static int VipRewardDay
    {
        get { return PlayerPrefs.GetInt("VipRewardDay", 0); }
        set { PlayerPrefs.SetInt("VipRewardDay", value); }
    }

    // 21 点帮助是否自动弹过
    public static bool HasShow21Help
    {
        get { return PlayerPrefs.GetInt("HasShow21Help", 0) == 1; }
        set { PlayerPrefs.SetInt("HasShow21Help", value ? 1 : 0); }
    }

    // 21 点保险提示是否弹过
    public static bool Has21InsuranceHints
    {
        get { return PlayerPrefs.GetInt("Has21InsuranceHints", 0) == 1; }
        set { PlayerPrefs.SetInt("Has21InsuranceHints", value ? 1 : 0); }
    }

    // 上次领免费奖励的日子
    public static int LastFreeRewardDay
    {
        get { return PlayerPrefs.GetInt("LastFreeRewardDay", 0); }
        set { PlayerPrefs.SetInt("LastFreeRewardDay", value); }
    }

    // 当天领免费奖励的次数
    public static int FreeRewardTimes
    {
        get { return PlayerPrefs.GetInt("FreeRewardTimes", 0); }
        set { PlayerPrefs.SetInt("FreeRewardTimes", value); }
    }

    public static void AddGold(int num)
    {
        // Does a get and a set on PlayerPrefs. A negative num subtracts with no floor at zero, and
        // int addition can wrap, so int.MaxValue plus 1 becomes negative.
        Gold += num;
    }

    public static void AddGem(int num)
    {
        // Same rules as AddGold, starting from 20 gems on a fresh install.
        Gem += num;
    }
}
