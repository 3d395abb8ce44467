/// <summary>
/// 界面上的通用文字。
/// </summary>
public static class MyString
{
    public static string CommonGoldName = "Gold";
    public static string CommonGemName = "Gem";
    public static string NeedNetwork = "Network needed, please check your connection.";
}
