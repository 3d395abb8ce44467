/*
 * Loads Data/Gun lazily on the first public call. Each row gives ID, name, weapon type, power,
 * speed and sprite, and a seventh column of exactly "1" marks the gun as bought. kindIDs keeps row
 * order, and buyedIDs holds only what the table marks; nothing here adds purchases later. Reset
 * sets oriDatas to null, so the next call rebuilds all three collections.
 */
using System;
using System.Collections.Generic;

public enum WeaponType
{
    Gun_Short,
    Gun_Long,
    Knife,
}

public class GunOriData
{
    public int ID;
    public string name;
    public WeaponType weaponType;
    public int power;
    public int speed;
    public string sprite;
}

/// <summary>
/// 武器表（Data/Gun）和玩家已买的武器。
/// </summary>
public static class GunLoader
{
    private static Dictionary<int, GunOriData> oriDatas;
    private static List<int> kindIDs;
    private static List<int> buyedIDs;

    private static void Load()
    {
        if (oriDatas != null)
        {
            return;
        }
        oriDatas = new Dictionary<int, GunOriData>();
        kindIDs = new List<int>();
        buyedIDs = new List<int>();
        foreach (string[] row in CsvTable.Read("Data/Gun"))
        {
            GunOriData data = new GunOriData();
            data.ID = int.Parse(row[0]);
            data.name = row[1];
            data.weaponType = (WeaponType)Enum.Parse(typeof(WeaponType), row[2]);
            data.power = int.Parse(row[3]);
            data.speed = int.Parse(row[4]);
            data.sprite = row[5];
            oriDatas[data.ID] = data;
            kindIDs.Add(data.ID);
            if (row[6] == "1")
            {
                buyedIDs.Add(data.ID);
            }
        }
    }

    public static List<int> GetGunKindIDs()
    {
        Load();
        return kindIDs;
    }

    public static GunOriData GetGunOriData(int id)
    {
        Load();
        return oriDatas[id];
    }

    // 是否买过威力和速度都不低于给定值的武器
    public static bool HasBuyedGoodWeapon(int power, int speed)
    {
        Load();
        foreach (int id in buyedIDs)
        {
            // Both stats must reach the request: a bought gun with power 5 and speed 3 satisfies
            // (4, 3) but not (4, 4).
            if (oriDatas[id].power >= power && oriDatas[id].speed >= speed)
            {
                return true;
            }
        }
        return false;
    }

    public static void Reset()
    {
        oriDatas = null;
    }
}
