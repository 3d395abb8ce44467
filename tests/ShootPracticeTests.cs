/*
 * Exercises the shooting-practice mini-game through the Play harness: the bet window's stake
 * limits, the store prompt when gold runs short, closing back to the HUD, the countdown and score
 * display, giving up, moving between rounds, the payout with its gold bonus and counters, and
 * retry or leave. Playing opens the game, accepts the default stake and then runs any extra
 * commands, so most cases start in round 1. The gold checks follow from the stake taken at accept
 * plus any winnings paid at the results, counted from the 1000 each fresh Play here starts with.
 */
using Xunit;

public class ShootPracticeTests
{
    /// <summary>
    /// Shows the bet window with PlayingUI given as the place to return to. It is used both to
    /// start the game and to reopen it.
    /// </summary>
    const string Open = "call UI_ShootPractice_Creator Show UISpPara Ready2Enter PlayingUI";

    static Play Playing(params string[] more)
    {
        Play play = new Play();
        play.Run("scene game", Open, "click buttonAccept");
        play.Run(more);
        return play;
    }

    [Fact]
    public void BetStakeMovesBy50Between50And500AndAcceptStartsRound1()
    {
        Play play = new Play();
        // Pressing Sub at the lowest stake leaves it at 50.
        play.Run("scene game", Open, "click buttonSub");
        Assert.Contains("lBetNum \"50\"", play.Run("show lBetNum"));
        // Ten steps of 50 from 50 would reach 550, so the 500 shown is the upper cap.
        for (int i = 0; i < 10; i++) play.Run("click buttonAdd");
        Assert.Contains("lBetNum \"500\"", play.Run("show lBetNum"));
        // The stake drops to 450 before accept, and the 550 left is 1000 minus that 450.
        play.Run("click buttonSub", "click buttonAccept", "frames 25");
        Assert.Equal("550", play.Get("GameDataSave.Gold"));
        string shown = play.Run("show UI_ShootPractice");
        // Round 1 opens with 20 seconds, a target of 100 and a score of zero.
        Assert.Contains("lRountNum \"1\"\n    lTimeLeft \"20\"\n    lTargetScore \"100\"\n    lCurScore \"0\"", shown);
        Assert.Contains("\"Round 1\"", shown);
        Assert.Contains("uiCamerRotate", play.Run("show uiCommon"));
        Assert.DoesNotContain("coinGem", play.Run("show uiCommon"));
        // After 50 more frames the countdown reads 19.
        play.Run("frames 50");
        Assert.Contains("lTimeLeft \"19\"", play.Run("show lTimeLeft"));
    }

    [Fact]
    public void TooLittleGoldAsksTheStoreAndTakesNothing()
    {
        Play play = new Play();
        // 40 gold is below the minimum stake of 50.
        play.Run("scene game", "set GameDataSave.Gold 40", Open);
        // Accept sends the player to the store, tagged with where the request came from. It takes
        // no gold and leaves the bet window up.
        Assert.Contains("UMM_Store_Show (StoreParam Gold ShootPracticeUI)", play.Run("click buttonAccept"));
        Assert.Equal("40", play.Get("GameDataSave.Gold"));
        Assert.Contains("buttonAccept (on)", play.Run("show uiSpReady"));
    }

    [Fact]
    public void BackAndEscapeCloseTheGameAndGiveTheHudBack()
    {
        // Each way out runs on its own fresh Play.
        foreach (string close in new[] { "click buttonBack", "key Escape" })
        {
            Play play = new Play();
            // The HUD buttons are disabled first, so finding pause on and gold-add working
            // afterwards shows that closing turned them back on.
            play.Run("scene game", "call UI_PlayingUI_Creator DisableButtons", Open, close, "frames 12");
            Assert.DoesNotContain("uiSpReady", play.Run("show UI_ShootPractice"));
            Assert.Equal("1", play.Get("Time.timeScale"));
            Assert.Contains("buttonPause (on)", play.Run("show uiPlayingUI"));
            Assert.Contains("UMM_Store_Show (GoldAdd)", play.Run("click buttonGoldAdd"));
        }
    }

    [Fact]
    public void ShootButtonAndTheCreatorsCallsDriveTheShootingWindow()
    {
        Play play = Playing("click buttonShoot");
        // The shoot button only raises this input flag.
        Assert.Equal("True", play.Get("InputPool.buttonShootClicked"));
        // The score, last gain and combo are set directly. Each creator call then draws its own
        // part: the headshot banner, the combo text, the +gain, the score and a new 5-second
        // timer.
        play.Run("set ShootPracticeCtrl.AddScore 30", "set ShootPracticeCtrl.CurScore 30", "set ShootPracticeCtrl.comboNum 3",
            "call UI_ShootPractice_Creator ShowHeadshot", "call UI_ShootPractice_Creator ShowCombos",
            "call UI_ShootPractice_Creator ShowScoreAdd", "call UI_ShootPractice_Creator UpdateScore",
            "call UI_ShootPractice_Creator ResetRoundTimeLeft 5");
        string shown = play.Run("show UI_ShootPractice");
        Assert.Contains("lTimeLeft \"5\"", shown);
        Assert.Contains("lCurScore \"30\"", shown);
        Assert.Contains("\"Headshot\"", shown);
        Assert.Contains("\"Combo x 3\"", shown);
        Assert.Contains("\"+30\"", shown);
        // The headshot banner is gone again after 100 frames.
        Assert.DoesNotContain("\"Headshot\"", play.Run("frames 100", "show UI_ShootPractice"));
        // With the round enabled, the timer keeps counting down from the 5 set above.
        play.Run("call UI_ShootPractice_Creator SetRoundEnable true", "frames 25");
        Assert.Contains("lTimeLeft \"3\"", play.Run("show lTimeLeft"));
    }

    [Fact]
    public void GiveUpStopsTimeNoGoesBackYesEndsTheGame()
    {
        // Give up is opened 100 frames into the round, and then 100 more frames run.
        Play play = Playing("frames 100", "click uiSpShooting/buttonBack", "frames 100");
        Assert.Equal("0", play.Get("Time.timeScale"));
        // The countdown stays at 18 because time is stopped while the prompt is open.
        Assert.Contains("lTimeLeft \"18\"", play.Run("show lTimeLeft"));
        // No resumes time and returns to the shooting controls with the prompt gone.
        play.Run("click buttonNo", "frames 12");
        Assert.Equal("1", play.Get("Time.timeScale"));
        Assert.Contains("buttonShoot (on)", play.Run("show uiSpShooting"));
        Assert.DoesNotContain("buttonYes", play.Run("show uiSpShooting"));
        // Escape opens the same give-up prompt again, and Yes ends the game as a loss.
        play.Run("key Escape", "frames 12");
        Assert.Contains("lose", play.Run("click buttonYes"));
        Assert.Contains("buttonLeave (on)", play.Run("show uiSpGameOver"));
        Assert.DoesNotContain("uiCamerRotate", play.Run("show uiCommon"));
    }

    [Fact]
    public void ARoundEndsInTheNextRoundWhenTheTargetIsReachedElseInTheResults()
    {
        // The score is set to the round-1 target, and the 1020 frames let the 20-second round run
        // out.
        Play play = Playing("set ShootPracticeCtrl.CurScore 100", "frames 1020");
        string shown = play.Run("show uiSpShooting");
        // Reaching the target starts round 2 with a fresh 20 seconds and a target of 300, and the
        // 50 stake becomes the winnings so far.
        Assert.Contains("lRountNum \"2\"\n  lTimeLeft \"20\"\n  lTargetScore \"300\"", shown);
        Assert.Equal("50", play.Get("ShootPracticeCtrl.winNumber"));
        // Round 2 ends short of its target, so the results pay out 50 and the round count stays at
        // 2.
        play.Run("frames 1000");
        Assert.Contains("lWinNum \"50\"", play.Run("show uiSpGameOver"));
        Assert.Equal("2", play.Get("ShootPracticeCtrl.currentRound"));
    }

    [Fact]
    public void TheCountdownRoundsUpPastATenthAndEndsAtZero()
    {
        Play play = Playing("frames 1");
        // 2.15 seconds shows as 3, because anything more than a tenth past a whole second rounds
        // up.
        play.Run("call UI_ShootPractice_Creator ResetRoundTimeLeft 2.15");
        Assert.Contains("\"3\"", play.Run("show lTimeLeft"));
        // 2.05 is within a tenth of 2, so it shows as 2.
        play.Run("call UI_ShootPractice_Creator ResetRoundTimeLeft 2.05");
        Assert.Contains("\"2\"", play.Run("show lTimeLeft"));
        // 0.05 counts as zero, which ends the round as a loss and offers a retry.
        Assert.Contains("lose", play.Run("call UI_ShootPractice_Creator ResetRoundTimeLeft 0.05"));
        Assert.Contains("buttonRetry", play.Run("show uiSpGameOver"));
    }

    [Fact]
    public void ResultsPayTheWinningsWithTheGoldBonusAndCountTheGame()
    {
        // Winnings of 50 with a 15% gold bonus pay 57: 50 × 1.15 is 57.5 and the half is dropped.
        // Round 11 and a best combo of 4 are set before giving up.
        Play play = Playing("bonus GetMoreGold 0.15",
            "set ShootPracticeCtrl.currentRound 11", "set ShootPracticeCtrl.winNumber 50", "set ShootPracticeCtrl.CurScore 70",
            "set ShootPracticeCtrl.maxComboNum 4", "click uiSpShooting/buttonBack", "click buttonYes");
        // 1000, less the 50 stake, plus 57 gives 1007.
        Assert.Equal("1007", play.Get("GameDataSave.Gold"));
        string shown = play.Run("show uiSpGameOver");
        Assert.Contains("lBetNum \"50\"\n  sBetType [Gold]\n  lWinNum \"57\"\n  sWinType [Gold]\n  lScore \"70\"", shown);
        // The game is counted once in the daily, achievement and mission data.
        // finish_shoot_in_10_round counts it because 11 rounds is past 10.
        Assert.Equal("1", play.Get("DailyMissionLoader.realtimeData.hasPlayShootPractice"));
        Assert.Equal("1", play.Get("AchievementLoader.realtimeData.play_shoot_num"));
        Assert.Equal("1", play.Get("AchievementLoader.realtimeData.finish_shoot_in_10_round"));
        Assert.Equal("57", play.Get("MissionCtrl.m_dMissionSpecialData.winGoldNumber"));
        Assert.Equal("4", play.Get("MissionCtrl.m_dMissionSpecialData.maxComboNum"));
        Assert.Equal("11", play.Get("MissionCtrl.m_dMissionData.ShootPracticeCurrentRounds"));
    }

    [Fact]
    public void ResultsWithoutAMissionControllerStillEndTheShow()
    {
        Play play = Playing();
        // The mission controller is removed before the results screen.
        UnityEngine.Object.Destroy(MissionCtrl.GetInstance().gameObject);
        string log = play.Run("click uiSpShooting/buttonBack", "click buttonYes", "frames 10");
        // Without it the results still finish: the log holds no error, and the full-screen call at
        // the end still goes out.
        Assert.DoesNotContain("error", log);
        Assert.Contains("android: showFullScreenSmall", log);
    }

    [Fact]
    public void TenRoundsOrFewerDoNotCountForTheAchievement()
    {
        // Exactly 10 rounds is not enough for the achievement.
        Play play = Playing("set ShootPracticeCtrl.currentRound 10", "click uiSpShooting/buttonBack", "click buttonYes");
        Assert.Equal("0", play.Get("AchievementLoader.realtimeData.finish_shoot_in_10_round"));
    }

    [Fact]
    public void RetryGoesBackToTheBetWindowAndLeaveClosesTheGame()
    {
        // Escape on the results screen leaves the results up.
        Play play = Playing("click uiSpShooting/buttonBack", "click buttonYes", "key Escape", "frames 12");
        Assert.Contains("buttonLeave (on)", play.Run("show uiSpGameOver"));
        play.Run("click buttonRetry", "frames 12");
        // Retry returns to the bet window with the stake back at 50 and the gold display shown
        // again.
        Assert.Contains("lBetNum \"50\"", play.Run("show uiSpReady"));
        Assert.Contains("coinGem", play.Run("show uiCommon"));
        // Escape on the bet window closes the game, and the log shows ui_button_close.
        Assert.Contains("ui_button_close", play.Run("key Escape", "frames 12"));
        play.Run(Open);
        play.Run("click buttonAccept", "click uiSpShooting/buttonBack", "click buttonYes", "click buttonLeave", "frames 12");
        Assert.DoesNotContain("uiSp", play.Run("show UI_ShootPractice"));
        Assert.Equal("1", play.Get("Time.timeScale"));
        // Two games lost at 50 each leave 900.
        Assert.Equal("900", play.Get("GameDataSave.Gold"));
        Assert.Contains("UMM_Store_Show (GoldAdd)", play.Run("click buttonGoldAdd"));
    }
}
