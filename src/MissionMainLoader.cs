/*
 * Gives cached access to the main-mission table loaded from Data/MissionMain. The first getter
 * call builds the MissionTable, and later calls reuse it until Reset drops it. Both data getters
 * index dictionaries by mission ID, so an ID not in the table throws KeyNotFoundException.
 */
using System.Collections.Generic;

public class MissionMainOriData : MissionOriData
{
}

// 主线任务的完成情况
public class MissionMainRealData : MissionRealData
{
}

/// <summary>
/// 主线任务表（Data/MissionMain），ID 从 0 起按顺序；完成情况在内存里。
/// </summary>
public static class MissionMainLoader
{
    private static MissionTable<MissionMainOriData, MissionMainRealData> table;

    private static MissionTable<MissionMainOriData, MissionMainRealData> Load()
    {
        if (table == null)
        {
            table = new MissionTable<MissionMainOriData, MissionMainRealData>("Data/MissionMain");
        }
        return table;
    }

    public static List<int> GetMissionKindIDs()
    {
        // Returns the table's own list rather than a copy, with IDs in file row order.
        return Load().kindIDs;
    }

    public static MissionMainOriData GetMissionOriData(int id)
    {
        return Load().oriDatas[id];
    }

    public static MissionMainRealData GetMissionMainRealData(int id)
    {
        return Load().realDatas[id];
    }

    public static void Reset()
    {
        // Completion flags live in this table, so the next getter reloads the CSV with every
        // mission unfinished again.
        table = null;
    }
}
