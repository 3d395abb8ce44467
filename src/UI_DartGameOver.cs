/// <summary>
/// 飞镖小游戏的结算界面不在这部分代码里，这里只有各小游戏共用的结算次数，用来控制全屏广告。
/// </summary>
public class UI_DartGameOver
{
    public static int MiniGameFinishedTimesForAds = 0;
}
