/*
 * Parses Data/Goods on the first lookup into a cached dictionary of ID and drop type. The type
 * column goes through Enum.Parse, which is case-sensitive and throws on names like "gold". Looking
 * up -1 or any absent ID throws KeyNotFoundException, so -1 must be checked first.
 */
using System;
using System.Collections.Generic;

// 掉落物品的种类
public enum DropGoodsType
{
    Gold,
    Gem,
}

public class GoodsOriData
{
    public int ID;
    public DropGoodsType dropGoodsType;
}

/// <summary>
/// 物品表（Data/Goods）：任务奖励里的物品 ID 对应哪种物品。ID 从 1 起，-1 表示没有。
/// </summary>
public static class GoodsLoader
{
    private static Dictionary<int, GoodsOriData> oriDatas;

    public static GoodsOriData GetGoodsOriData(int id)
    {
        if (oriDatas == null)
        {
            oriDatas = new Dictionary<int, GoodsOriData>();
            foreach (string[] row in CsvTable.Read("Data/Goods"))
            {
                GoodsOriData data = new GoodsOriData();
                data.ID = int.Parse(row[0]);
                data.dropGoodsType = (DropGoodsType)Enum.Parse(typeof(DropGoodsType), row[1]);
                oriDatas[data.ID] = data;
            }
        }
        return oriDatas[id];
    }
}
