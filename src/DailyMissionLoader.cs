/*
 * Reads Data/DailyMission once into a dictionary of ID, counter name, target and gold reward. On
 * first request it builds today's realtime data with one entry per table ID, its reward unclaimed.
 * A mission is finished when the counter its row names, read through GetCounter, has reached the
 * target. Reset drops only the realtime data, so counters and claimed rewards start over while the
 * table stays cached.
 */
using System.Collections.Generic;

public class DailyMissionOriData
{
    public int ID;
    public string counter;
    public int target;
    public int reward_gold;
}

/// <summary>
/// 今天的每日任务和它们的计数。hasReward[i] 表示 curMissionID[i] 的奖励已经领过。
/// </summary>
public class DailyMissionRealtimeData
{
    public List<int> curMissionID = new List<int>();
    public List<bool> hasReward = new List<bool>();
    public int hasPlayQuickDraw;
    public int hasPlayShootPractice;
    public int hasPlayBlackjack;

    /// <summary>
    /// Any other name gives 0, so a mission whose counter name is not one of these three is
    /// finished only if its target is 0 or less.
    /// </summary>
    public int GetCounter(string counter)
    {
        switch (counter)
        {
            case "hasPlayQuickDraw": return hasPlayQuickDraw;
            case "hasPlayShootPractice": return hasPlayShootPractice;
            case "hasPlayBlackjack": return hasPlayBlackjack;
        }
        return 0;
    }
}

/// <summary>
/// 每日任务表（Data/DailyMission）。
/// </summary>
public static class DailyMissionLoader
{
    private static Dictionary<int, DailyMissionOriData> oriDatas;
    private static DailyMissionRealtimeData realtimeData;

    public static Dictionary<int, DailyMissionOriData> GetDailyMissionOriDatas()
    {
        if (oriDatas == null)
        {
            oriDatas = new Dictionary<int, DailyMissionOriData>();
            foreach (string[] row in CsvTable.Read("Data/DailyMission"))
            {
                DailyMissionOriData data = new DailyMissionOriData();
                data.ID = int.Parse(row[0]);
                data.counter = row[1];
                data.target = int.Parse(row[2]);
                data.reward_gold = int.Parse(row[3]);
                // A repeated ID keeps the last row.
                oriDatas[data.ID] = data;
            }
        }
        return oriDatas;
    }

    public static DailyMissionOriData GetDailyMissionOriData(int id)
    {
        return GetDailyMissionOriDatas()[id];
    }

    // 今天的任务就是表里的全部任务，按表的顺序
    public static DailyMissionRealtimeData GetDailyMissionRealtimeData()
    {
        if (realtimeData == null)
        {
            realtimeData = new DailyMissionRealtimeData();
            foreach (int id in GetDailyMissionOriDatas().Keys)
            {
                realtimeData.curMissionID.Add(id);
                realtimeData.hasReward.Add(false);
            }
        }
        return realtimeData;
    }

    public static bool IsDailyMissionFinished(int id)
    {
        DailyMissionOriData data = GetDailyMissionOriData(id);
        // For example, hasPlayBlackjack 2 against target 3 gives false; at 3 it gives true.
        return GetDailyMissionRealtimeData().GetCounter(data.counter) >= data.target;
    }

    public static void Reset()
    {
        realtimeData = null;
    }
}
