/// <summary>
/// 射击练习的一局：押注、第几轮、赢了多少、分数和连击。
/// 分数整局累加（由打靶加上）；每轮的目标分是上一轮的目标再加 100×轮数（100、300、600……）。
/// 一轮时间到时分数够了就进下一轮，并多赢一份押注；不够就结束。
/// </summary>
public static class ShootPracticeCtrl
{
    // 每轮的时间（秒）
    public const float RoundTime = 20f;
    // 每轮目标分的基数
    private const int RoundTargetScore = 100;

    public static int betNumber;
    public static int currentRound;
    public static int winNumber;

    public static int CurScore;
    public static int TargetScore;
    public static int AddScore;         // 最近一次加的分
    public static int comboNum;
    public static int maxComboNum;

    /// <summary>
    /// StartGame(0) clears the counters and then round and target are zeroed. After Reset,
    /// IsRoundPassed is therefore true (0 &gt;= 0) until StartGame runs.
    /// </summary>
    public static void Reset()
    {
        StartGame(0);
        currentRound = 0;
        TargetScore = 0;
    }

    // 押注后第一轮开始
    public static void StartGame(int bet)
    {
        betNumber = bet;
        currentRound = 1;
        winNumber = 0;
        CurScore = 0;
        TargetScore = RoundTargetScore;
        AddScore = 0;
        comboNum = 0;
        maxComboNum = 0;
    }

    public static bool IsRoundPassed()
    {
        // Compares the score for the whole game, not the points made this round.
        return CurScore >= TargetScore;
    }

    // 过了一轮：赢一份押注，进下一轮
    public static void NextRound()
    {
        // Winnings grow by one bet per round passed: with a bet of 50, passing rounds 1 and 2
        // gives 100.
        winNumber += betNumber;
        currentRound++;
        // currentRound is raised first, so passing round 1 scales the target by the new round
        // number, 2.
        TargetScore += RoundTargetScore * currentRound;
    }
}
