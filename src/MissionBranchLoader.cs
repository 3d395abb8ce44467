using System.Collections.Generic;

public class MissionBranchOriData : MissionOriData
{
}

// 支线任务的完成情况
public class MissionBranchRealData
{
    public bool hasFinished;
    public bool hasFinishedSpecial1;
    public bool hasFinishedSpecial2;
}

/// <summary>
/// 支线任务表（Data/MissionBranch），ID 从 0 起按顺序；完成情况在内存里。
/// </summary>
public static class MissionBranchLoader
{
    private static Dictionary<int, MissionBranchOriData> oriDatas;
    private static List<int> kindIDs;
    private static Dictionary<int, MissionBranchRealData> realDatas;

    private static void Load()
    {
        if (oriDatas != null)
        {
            return;
        }
        oriDatas = new Dictionary<int, MissionBranchOriData>();
        kindIDs = new List<int>();
        realDatas = new Dictionary<int, MissionBranchRealData>();
        foreach (string[] row in CsvTable.Read("Data/MissionBranch"))
        {
            MissionBranchOriData data = new MissionBranchOriData();
            data.Read(row);
            oriDatas[data.ID] = data;
            kindIDs.Add(data.ID);
            realDatas[data.ID] = new MissionBranchRealData();
        }
    }

    public static List<int> GetMissionBranchKindIDs()
    {
        Load();
        return kindIDs;
    }

    public static MissionBranchOriData GetMissionBranchOriData(int id)
    {
        Load();
        return oriDatas[id];
    }

    public static MissionBranchRealData GetMissionBranchRealData(int id)
    {
        Load();
        return realDatas[id];
    }

    public static void Reset()
    {
        oriDatas = null;
    }

    // 支线任务 i 在主线任务 i 完成后解锁
    public static bool IfMissionUnlock(int id)
    {
        return MissionMainLoader.GetMissionMainRealData(id).hasFinished;
    }

    public static bool IfMissionFinished(int id)
    {
        return GetMissionBranchRealData(id).hasFinished;
    }
}
