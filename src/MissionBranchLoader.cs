/*
 * Branch missions reuse the shared mission data types through empty subclasses. The table is built
 * by MissionTable from Data/MissionBranch on first use and cached. Reset drops it, and because
 * completion flags live in that table they are lost too.
 */
using System.Collections.Generic;

public class MissionBranchOriData : MissionOriData
{
}

// 支线任务的完成情况
public class MissionBranchRealData : MissionRealData
{
}

/// <summary>
/// 支线任务表（Data/MissionBranch），ID 从 0 起按顺序；完成情况在内存里。
/// </summary>
public static class MissionBranchLoader
{
    private static MissionTable<MissionBranchOriData, MissionBranchRealData> table;

    private static MissionTable<MissionBranchOriData, MissionBranchRealData> Load()
    {
        if (table == null)
        {
            table = new MissionTable<MissionBranchOriData, MissionBranchRealData>("Data/MissionBranch");
        }
        return table;
    }

    public static List<int> GetMissionBranchKindIDs()
    {
        return Load().kindIDs;
    }

    public static MissionBranchOriData GetMissionBranchOriData(int id)
    {
        return Load().oriDatas[id];
    }

    public static MissionBranchRealData GetMissionBranchRealData(int id)
    {
        return Load().realDatas[id];
    }

    public static void Reset()
    {
        table = null;
    }

    // 支线任务 i 在主线任务 i 完成后解锁
    public static bool IfMissionUnlock(int id)
    {
        // Branch i looks at main mission i, so branch 2 unlocks once main mission 2 is finished.
        return MissionMainLoader.GetMissionMainRealData(id).hasFinished;
    }

    public static bool IfMissionFinished(int id)
    {
        return GetMissionBranchRealData(id).hasFinished;
    }
}
