/*
 * Reads the achievement table once into a cached list and keeps one live set of counters. Reset
 * replaces the counters but leaves the table. GetCanReward walks the table rows in order, reading
 * each row's counter by name and its claimed flag from hasRewarded at the same index.
 */
using System.Collections.Generic;

public class AchievementOriData
{
    public int ID;
    public string counter;
    public int target;
    public int reward_gold;
}

/// <summary>
/// 成就的计数，小游戏结束时累加。
/// </summary>
public class AchievementRealtimeData
{
    public int play_draw_num;
    public int finish_draw_than_5_round;
    public int play_shoot_num;
    public int finish_shoot_in_10_round;
    public int play_blackjack_num;
    public int get_blackjack_num;
    /// <summary>
    /// Parallel to the table's row order. Rows past its end count as not yet rewarded.
    /// </summary>
    public List<bool> hasRewarded = new List<bool>();

    public int GetCounter(string counter)
    {
        switch (counter)
        {
            case "play_draw_num": return play_draw_num;
            case "finish_draw_than_5_round": return finish_draw_than_5_round;
            case "play_shoot_num": return play_shoot_num;
            case "finish_shoot_in_10_round": return finish_shoot_in_10_round;
            case "play_blackjack_num": return play_blackjack_num;
            case "get_blackjack_num": return get_blackjack_num;
        }
        // An unknown counter name reads as 0, so such a row qualifies only when its target is 0 or
        // less.
        return 0;
    }
}

/// <summary>
/// 成就表（Data/Achievement）和它的实时计数。
/// </summary>
public static class AchievementLoader
{
    private static List<AchievementOriData> oriDatas;
    private static AchievementRealtimeData realtimeData = new AchievementRealtimeData();

    public static List<AchievementOriData> GetAchievementOriDatas()
    {
        // Loaded on first use and kept for the rest of the process. Reset does not reload it.
        if (oriDatas == null)
        {
            oriDatas = new List<AchievementOriData>();
            foreach (string[] row in CsvTable.Read("Data/Achievement"))
            {
                AchievementOriData data = new AchievementOriData();
                // Columns are ID, counter name, target and reward gold. A non-numeric cell makes
                // int.Parse throw.
                data.ID = int.Parse(row[0]);
                data.counter = row[1];
                data.target = int.Parse(row[2]);
                data.reward_gold = int.Parse(row[3]);
                oriDatas.Add(data);
            }
        }
        return oriDatas;
    }

    public static void Reset()
    {
        // Callers still holding the old object keep its counts. Only later calls to
        // GetAchievementRealtimeData see the new one.
        realtimeData = new AchievementRealtimeData();
    }

    public static AchievementRealtimeData GetAchievementRealtimeData()
    {
        return realtimeData;
    }

    /// <summary>
    /// 有成就的计数达到目标而奖励还没领。
    /// </summary>
    public static bool GetCanReward()
    {
        List<AchievementOriData> datas = GetAchievementOriDatas();
        for (int i = 0; i < datas.Count; i++)
        {
            // Example: three rows with hasRewarded [true] leave only the second and third rows
            // open for a reward.
            bool rewarded = i < realtimeData.hasRewarded.Count && realtimeData.hasRewarded[i];
            if (!rewarded && realtimeData.GetCounter(datas[i].counter) >= datas[i].target)
            {
                return true;
            }
        }
        return false;
    }
}
