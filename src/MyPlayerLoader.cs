/// <summary>
/// 玩家的实时数据：血量和带着的武器。
/// </summary>
public class MyPlayerRealtimeData
{
    public int current_blood = 100;
    public int max_blood = 100;
    public int pistol_ID = 0;      // 手枪
    public int long_gun_ID = 3;    // 长枪，-1 表示没有
    public int knife_ID = 6;       // 刀
    public bool isUsingGun = true;
    public int gun_kind_ID = 0;    // 正在用的枪
}

public static class MyPlayerLoader
{
    /// <summary>
    /// Getters return this same object, so any change made through it lasts until Reset swaps in a
    /// fresh one.
    /// </summary>
    private static MyPlayerRealtimeData realtimeData = new MyPlayerRealtimeData();

    public static MyPlayerRealtimeData GetMyPlayerRealtimeData()
    {
        return realtimeData;
    }

    /// <summary>
    /// 新的一局：数据回到初始。
    /// </summary>
    public static void Reset()
    {
        // Anyone still holding the old object keeps its old values, so fetch it again after Reset.
        realtimeData = new MyPlayerRealtimeData();
    }
}
