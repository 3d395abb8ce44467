/*
 * Loads the VIP level table from a CSV once and answers level questions from it, along with the
 * VIP point count. Rows are addressed by list position, so row i is treated as level i. The level
 * for the current points is the last row whose required points they reach.
 */
using System.Collections.Generic;

public class VipDailyBonusOriData
{
    public int level;
    public int need_points;           // 到这一级要的累计点数
    public string describe;
    public int gift_gold;             // 每日礼包
    public int gift_gem;
    public float free_continue_times; // 每天免费复活次数
    public float more_gold;           // 多得金币的比例
    public float defence;             // 防御加成
}

/// <summary>
/// VIP 等级表（Data/VipDailyBonus），行号就是等级。
/// VIP 点数只来自购买，新玩家是 0 级。
/// </summary>
public static class VipDailyBonusLoader
{
    /// <summary>
    /// Null until first use. The first call parses the whole file, and later calls return the
    /// cached list.
    /// </summary>
    private static List<VipDailyBonusOriData> oriDatas;
    // 购买得到的 VIP 点数
    private static int vipPoints;

    public static List<VipDailyBonusOriData> GetVipDailyBonusOriDatas()
    {
        if (oriDatas == null)
        {
            oriDatas = new List<VipDailyBonusOriData>();
            foreach (string[] row in CsvTable.Read("Data/VipDailyBonus"))
            {
                VipDailyBonusOriData data = new VipDailyBonusOriData();
                data.level = int.Parse(row[0]);
                data.need_points = int.Parse(row[1]);
                data.describe = row[2];
                data.gift_gold = int.Parse(row[3]);
                data.gift_gem = int.Parse(row[4]);
                // Invariant culture makes "0.5" parse the same way under any device locale.
                data.free_continue_times = float.Parse(row[5], System.Globalization.CultureInfo.InvariantCulture);
                data.more_gold = float.Parse(row[6], System.Globalization.CultureInfo.InvariantCulture);
                data.defence = float.Parse(row[7], System.Globalization.CultureInfo.InvariantCulture);
                oriDatas.Add(data);
            }
        }
        return oriDatas;
    }

    public static VipDailyBonusOriData GetVipDailyBonusOriData(int level)
    {
        // Indexes by position, not by the level column. An out-of-range level throws
        // ArgumentOutOfRangeException.
        return GetVipDailyBonusOriDatas()[level];
    }

    public static int GetVipPoints()
    {
        return vipPoints;
    }

    // 点数够得着的最高一级
    public static int GetVipLevel()
    {
        List<VipDailyBonusOriData> datas = GetVipDailyBonusOriDatas();
        int level = 0;
        // For example, with required points 0, 100 and 500 and 150 points, the result is level 1.
        // If no row is reached, the result is 0.
        for (int i = 0; i < datas.Count; i++)
        {
            if (vipPoints >= datas[i].need_points)
            {
                level = i;
            }
        }
        return level;
    }

    public static int GetCurLevelNeedPoints(int level)
    {
        return GetVipDailyBonusOriData(level).need_points;
    }

    public static string GetCurLevelDescribe(int level)
    {
        return GetVipDailyBonusOriData(level).describe;
    }

    // 这一级有没有每日礼包
    public static bool HaveReward(int level)
    {
        VipDailyBonusOriData data = GetVipDailyBonusOriData(level);
        return data.gift_gold > 0 || data.gift_gem > 0;
    }

    public static bool IsCurLevelIsMaxLevel(int level)
    {
        // With 5 rows, levels 4 and above count as the maximum.
        return level >= GetVipDailyBonusOriDatas().Count - 1;
    }

    /// <summary>
    /// Only the points are cleared. The cached table stays loaded.
    /// </summary>
    public static void Reset()
    {
        vipPoints = 0;
    }
}
