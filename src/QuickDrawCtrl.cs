/// <summary>
/// 快速射击这一局的数据：押注、当前回合、赢得的钱。决斗本身（3D）写这些，界面读。
/// </summary>
public static class QuickDrawCtrl
{
    public static int betNumber;
    public static int currentRound;
    public static int winNumber;

    /// <summary>
    /// Zeroes all three values so an earlier duel's bet and winnings don't carry over.
    /// </summary>
    public static void Reset()
    {
        betNumber = 0;
        currentRound = 0;
        winNumber = 0;
    }
}
