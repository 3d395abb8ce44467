/// <summary>
/// 界面上的通用文字。
/// </summary>
public static class MyString
{
    public static string CommonGoldName = "Gold";
    public static string CommonGemName = "Gem";
    public static string NeedNetwork = "Network needed, please check your connection.";

    // 额外挑战完成、未完成的图标
    public static string SpecMisFinishedUIname = "UI_SpecialMission_Finished";
    public static string SpecMisNoHaveUIname = "UI_SpecialMission_NoHave";

    // 掉落物品的图标
    public static string GetDropItemUIName(DropGoodsType type)
    {
        // Only Gold and Gem have icons, and any other DropGoodsType returns an empty string.
        switch (type)
        {
            case DropGoodsType.Gold:
                // The icon name is the display-name string itself, so changing CommonGoldName also
                // changes which icon is looked up.
                return CommonGoldName;
            case DropGoodsType.Gem:
                return CommonGemName;
        }
        return "";
    }
}
