/*
 * Plays blackjack through Play with the deck seeded, so each hand is known in advance. It covers
 * the enter screen and its one-time help, stake steps and limits, the score labels and which
 * action buttons a hand allows, results and payouts, giving up, the ace's two values, insurance
 * with its first-time hints, and doubling. Table opens the bet panel with help already seen, and
 * the hand each seed deals is noted where it is used. Gold sums start from the 1000 each fresh
 * Play here has.
 */
using Xunit;

public class TwentyOneTests
{
    /// <summary>The table on the bet panel, help seen, the deck seeded (the hand that seed deals is in each test).</summary>
    static Play Table(int seed, bool insuranceHintsSeen = true)
    {
        Play play = new Play();
        // Help is marked seen so the bet panel is reached directly. The seed is set last, after
        // the bet panel opens and before any deal.
        play.Run("scene game", "set GameDataSave.HasShow21Help true", "set GameDataSave.Has21InsuranceHints " + insuranceHintsSeen,
            "call UI_TwentyOne_Creator Show UIToPara Ready2Enter PlayingUI", "click uiEnter/buttonPlay", "set Random.seed " + seed);
        return play;
    }

    [Fact]
    public void EnterScreenShowsHelpOnceAndBackGivesTheHudBack()
    {
        Play play = new Play();
        // The HUD buttons are disabled first, so later checks show that leaving turned them back
        // on.
        play.Run("scene game", "call UI_PlayingUI_Creator DisableButtons", "call UI_TwentyOne_Creator Show UIToPara Ready2Enter PlayingUI", "frames 12");
        // Help shows by itself on the first visit, and Escape closes it.
        Assert.Contains("uiHelp", play.Run("show uiEnter"));
        play.Run("key Escape", "frames 12");
        Assert.DoesNotContain("uiHelp", play.Run("show uiEnter"));
        play.Run("click uiEnter/buttonHelp", "frames 12");
        Assert.Contains("uiHelp", play.Run("show uiEnter"));
        play.Run("click uiHelp/buttonBack", "frames 12", "click uiEnter/buttonBack", "frames 12");
        Assert.DoesNotContain("uiEnter", play.Run("show UI_TwentyOne"));
        Assert.Contains("buttonPause (on)", play.Run("show uiPlayingUI"));
        Assert.Contains("buttonGoldAdd (on)", play.Run("show uiBackMoneyBlood"));
        Assert.Equal("1", play.Get("Time.timeScale"));
        // Reopening does not show the help again.
        play.Run("call UI_TwentyOne_Creator Show UIToPara Ready2Enter PlayingUI", "frames 12");
        Assert.DoesNotContain("uiHelp", play.Run("show uiEnter"));
        play.Run("click uiEnter/buttonPlay");
        Assert.Contains("lBetNum \"100\"", play.Run("show uiPlaying/uiBet"));
    }

    [Fact]
    public void StakeMovesByStepsAndIsPaidBeforeTheDeal()
    {
        Play play = Table(0);
        // Pressing Sub at 100 leaves it there, so 100 is the floor.
        Assert.Contains("\"100\"", play.Run("click uiBet/buttonSub", "show uiBet/lBetNum"));
        // Half the scroll bar gives 1000 and one Add gives 1100, so Add steps by 100. The bar tops
        // out at 2000, which Add cannot pass.
        Assert.Contains("\"1000\"", play.Run("drag uiBet/uiScrollBar 0.5", "show uiBet/lBetNum"));
        Assert.Contains("\"1100\"", play.Run("click uiBet/buttonAdd", "show uiBet/lBetNum"));
        Assert.Contains("\"2000\"", play.Run("drag uiBet/uiScrollBar 0.99", "click uiBet/buttonAdd", "show uiBet/lBetNum"));
        // With 1500 gold the 2000 stake is refused: the store opens and no card is dealt.
        string log = play.Run("set GameDataSave.Gold 1500", "click uiBet/buttonBet");
        Assert.Contains("UMM_Store_Show (StoreParam Gold TwentyOneUI)", log);
        Assert.DoesNotContain("gets", log);
        // A 1000 stake deals the hand and leaves 500.
        Assert.Contains("player gets", play.Run("drag uiBet/uiScrollBar 0.5", "click uiBet/buttonBet"));
        Assert.Equal("500", play.Get("GameDataSave.Gold"));

        play = new Play();
        // With 256 MB of system memory the stake defaults to 50, and the full bar minus one step
        // gives 450, so the cap is 500 in steps of 50.
        play.Run("scene game", "set SystemInfo.systemMemorySize 256", "set GameDataSave.HasShow21Help true",
            "call UI_TwentyOne_Creator Show UIToPara Ready2Enter PlayingUI", "click uiEnter/buttonPlay");
        Assert.Contains("\"50\"", play.Run("show uiBet/lBetNum"));
        Assert.Contains("\"450\"", play.Run("drag uiBet/uiScrollBar 1", "click uiBet/buttonSub", "show uiBet/lBetNum"));
    }

    [Fact]
    public void HandShowsScoresAndTheButtonsItAllows()
    {
        Play play = Table(26);   // player 4 9, dealer 10 and 6 down; next 7, A
        play.Run("click uiBet/buttonBet");
        string shown = play.Run("show uiPlaying");
        Assert.Contains("lPlayerScore \"13\"", shown);
        // The dealer's face-down card shows as ?.
        Assert.Contains("lDealerScore \"?+10\"", shown);
        Assert.Contains("buttonDouble (on)", shown);
        // Hit draws the 7, so 13 + 7 = 20. Double is offered only before the first hit.
        play.Run("click uiHSD/buttonHit");
        shown = play.Run("show uiPlaying");
        Assert.Contains("lPlayerScore \"20\"", shown);
        Assert.Contains("buttonHit (on)", shown);
        Assert.DoesNotContain("buttonDouble", shown);
        string log = play.Run("click uiHSD/buttonStand");
        // The dealer's 16 draws the ace, which counts as 1, for 17.
        Assert.Contains("dealer gets A", log);
        Assert.Contains("player 20, dealer 17", log);
        Assert.DoesNotContain("uiHSD", play.Run("show uiPlaying"));

        play = Table(6);   // player 6 10, next 5 makes 21: only stand is left
        // 6 + 10 + 5 = 21, so Hit is taken away.
        play.Run("click uiBet/buttonBet", "click uiHSD/buttonHit");
        shown = play.Run("show uiHSD");
        Assert.Contains("buttonStand (on)", shown);
        Assert.DoesNotContain("buttonHit", shown);

        play = Table(0);   // player Q K, next 10
        // Q + K is 20, and the 10 makes 30, a bust. The hand ends at once and is lost after 80
        // frames.
        play.Run("click uiBet/buttonBet", "click uiHSD/buttonHit");
        shown = play.Run("show UI_TwentyOne");
        Assert.Contains("lWords \"Bust\"", shown);
        Assert.DoesNotContain("uiHSD", shown);
        Assert.Contains("UI_YouLose", play.Run("frames 80", "show uiCalculate"));

        play = Table(35);  // player A Q
        // Ace and queen on the deal is blackjack, and no actions are offered.
        play.Run("click uiBet/buttonBet");
        shown = play.Run("show UI_TwentyOne");
        Assert.Contains("lWords \"Blackjack\"", shown);
        Assert.DoesNotContain("uiHSD", shown);
    }

    [Fact]
    public void ResultsPayCountAndLeadToRetryOrLeave()
    {
        Play play = Table(0);   // player 20, dealer 3 2 draws to 26
        // The player stands on 20, and the dealer's 3 and 2 draw to 26 and bust.
        play.Run("click uiBet/buttonBet", "click uiHSD/buttonStand", "frames 80");
        string shown = play.Run("show uiCalculate");
        Assert.Contains("sTitle [UI_YouWin]", shown);
        Assert.Contains("Well played, cowboy", shown);
        Assert.Contains("lBetNum \"100\"", shown);
        Assert.Contains("lWinNum \"200\"", shown);
        // A win returns double the stake: 1000 − 100 + 200 = 1100.
        Assert.Equal("1100", play.Get("GameDataSave.Gold"));
        Assert.Equal("1", play.Get("DailyMissionLoader.realtimeData.hasPlayBlackjack"));
        Assert.Equal("1", play.Get("AchievementLoader.realtimeData.play_blackjack_num"));
        Assert.Equal("200", play.Get("MissionCtrl.m_dMissionSpecialData.winGoldNumber"));
        play.Run("click uiCalculate/buttonRetry");
        shown = play.Run("show uiPlaying");
        Assert.Contains("uiBet", shown);
        Assert.DoesNotContain("uiCalculate", shown);
        Assert.Contains("player gets", play.Run("click uiBet/buttonBet"));
        // Leave clears the table and gives the HUD back.
        play.Run("click uiHSD/buttonStand", "frames 80", "click uiCalculate/buttonLeave", "frames 12");
        Assert.DoesNotContain("UI_TwentyOne", play.Run("show uiTwentyOneCreator"));
        Assert.Contains("buttonPause (on)", play.Run("show uiPlayingUI"));
    }

    [Fact]
    public void GiveUpAsksFirstThenLeavesTheTable()
    {
        Play play = Table(0);
        // Give up opens a prompt that stops time.
        play.Run("click uiBet/buttonBet", "click uiPlaying/buttonGiveUp", "frames 12");
        Assert.Equal("0", play.Get("Time.timeScale"));
        play.Run("click uiGiveUp/buttonNo", "frames 12");
        string shown = play.Run("show uiPlaying");
        Assert.DoesNotContain("uiGiveUp", shown);
        Assert.Contains("buttonStand (on)", shown);
        Assert.Equal("1", play.Get("Time.timeScale"));
        // Escape reopens the prompt, and Yes leaves the table with the 100 stake lost.
        play.Run("key Escape", "frames 12", "click uiGiveUp/buttonYes", "frames 80");
        Assert.DoesNotContain("uiPlaying", play.Run("show UI_TwentyOne"));
        Assert.Equal("900", play.Get("GameDataSave.Gold"));
    }

    [Fact]
    public void AceCountsOneOrElevenAndTheEndTakesTheBest()
    {
        Play play = Table(5);   // player 5 A, then 10; dealer 2 5, draws 5 7
        // 5 plus an ace reads "6 / 16", showing both of the ace's values.
        Assert.Contains("\"6 / 16\"", play.Run("click uiBet/buttonBet", "show uiScore/lPlayerScore"));
        // The 10 drawn next makes "16 / 26".
        Assert.Contains("\"16 / 26\"", play.Run("click uiHSD/buttonHit", "show uiScore/lPlayerScore"));
        // At the stand the best total not over 21 is used, which is 16, against the dealer's 2 + 5
        // + 5 + 7 = 19.
        Assert.Contains("player 16, dealer 19", play.Run("click uiHSD/buttonStand"));
    }

    [Theory]
    [InlineData(35, "", "PlayerBlackJack", 1150)]
    [InlineData(2, "click uiHSD/buttonStand", "DealerWin", 900)]
    [InlineData(32, "click uiHSD/buttonStand", "NoBodyWin", 1000)]
    [InlineData(16, "click uiInsurance/buttonNo", "DealerBlackJack_NoIns", 900)]
    public void EachResultPaysItsShare(int seed, string actions, string result, int gold)
    {
        Play play = Table(seed);
        play.Run("click uiBet/buttonBet");
        play.Run(actions.Split(';'));
        // The result is read before the 80 frames that pay it out.
        Assert.Contains(result, play.Run("call TwentyOneCtrl GetTwentyOneVSresult"));
        play.Run("frames 80");
        Assert.Equal(gold.ToString(), play.Get("GameDataSave.Gold"));
    }

    [Fact]
    public void InsuranceIsOfferedOnTheDealersAceWithHintsTheFirstTime()
    {
        Play play = Table(16, false);   // player 5 9, dealer A and J down
        play.Run("click uiBet/buttonBet", "frames 12");
        string shown = play.Run("show uiPlaying");
        Assert.Contains("uiInsuranceHints", shown);
        // Insurance costs half of the 100 stake.
        Assert.Contains("lCost \"50\"", shown);
        Assert.Contains("lDealerScore \"?+1 / ?+11\"", shown);
        Assert.DoesNotContain("uiHSD", shown);
        play.Run("key Escape", "frames 12");
        Assert.Equal("1", play.Get("Time.timeScale"));
        // A dealer blackjack with insurance pays 150: 1000 − 100 − 50 + 150 = 1000.
        Assert.Contains("DealerBlackJack_BuyedIns, pays 150", play.Run("click uiInsurance/buttonYes"));
        Assert.Equal("1000", play.Get("GameDataSave.Gold"));
        // The same seed deals the same hand again, and this time the hints stay hidden.
        play.Run("frames 80", "click uiCalculate/buttonRetry", "set Random.seed 16");
        play.Run("click uiBet/buttonBet");
        Assert.DoesNotContain("uiInsuranceHints", play.Run("show uiPlaying"));
    }

    [Fact]
    public void DoubleTakesTheStakeAgainDrawsOneAndStands()
    {
        Play play = Table(6);   // player 6 10, next 5; dealer 4 3 draws Q
        // Gold is cut to 50 after the 100 stake is taken, so a double cannot be paid.
        play.Run("click uiBet/buttonBet", "set GameDataSave.Gold 50");
        // The store opens and the stake stays at 100.
        Assert.Contains("UMM_Store_Show (StoreParam Gold TwentyOneUI)", play.Run("click uiHSD/buttonDouble"));
        Assert.Equal("100", play.Get("TwentyOneCtrl.BetNumber"));
        // With 900 gold the double takes another 100, draws exactly one card (the 5, for 21) and
        // stands.
        string log = play.Run("set GameDataSave.Gold 900", "click uiHSD/buttonDouble");
        Assert.Contains("player gets 5", log);
        // The dealer's 4 + 3 + Q makes 17. The 200 stake returns 400: 900 − 100 + 400 = 1200.
        Assert.Contains("PlayerWin, pays 400", log);
        Assert.Equal("1200", play.Get("GameDataSave.Gold"));
        Assert.DoesNotContain("uiHSD", play.Run("show uiPlaying"));
        // The payout made at the double is not paid a second time.
        play.Run("frames 80");
        Assert.Equal("1200", play.Get("GameDataSave.Gold"));
    }
}
