using System.Collections.Generic;

public class MissionMainOriData : MissionOriData
{
}

// 主线任务的完成情况
public class MissionMainRealData
{
    public bool hasFinished;
    public bool hasFinishedSpecial1;
    public bool hasFinishedSpecial2;
}

/// <summary>
/// 主线任务表（Data/MissionMain），ID 从 0 起按顺序；完成情况在内存里。
/// </summary>
public static class MissionMainLoader
{
    private static Dictionary<int, MissionMainOriData> oriDatas;
    private static List<int> kindIDs;
    private static Dictionary<int, MissionMainRealData> realDatas;

    private static void Load()
    {
        if (oriDatas != null)
        {
            return;
        }
        oriDatas = new Dictionary<int, MissionMainOriData>();
        kindIDs = new List<int>();
        realDatas = new Dictionary<int, MissionMainRealData>();
        foreach (string[] row in CsvTable.Read("Data/MissionMain"))
        {
            MissionMainOriData data = new MissionMainOriData();
            data.Read(row);
            oriDatas[data.ID] = data;
            kindIDs.Add(data.ID);
            realDatas[data.ID] = new MissionMainRealData();
        }
    }

    public static List<int> GetMissionKindIDs()
    {
        Load();
        return kindIDs;
    }

    public static MissionMainOriData GetMissionOriData(int id)
    {
        Load();
        return oriDatas[id];
    }

    public static MissionMainRealData GetMissionMainRealData(int id)
    {
        Load();
        return realDatas[id];
    }

    public static void Reset()
    {
        oriDatas = null;
    }
}
