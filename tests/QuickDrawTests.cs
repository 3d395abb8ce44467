/*
 * Checks the quick-draw mini game: the stake screen, the duel screens and the results, each
 * reached through Play commands. Open is the creator call for the stake screen with PlayingUI as
 * the caller, and Duel opens it, accepts the 100 stake and runs more commands on the live duel.
 * The cases follow gold or gems out on accept and back in on results, the store when money is
 * short, back and Escape returning the HUD, touches and joystick drags reaching InputPool, and the
 * counters results update.
 */
using Xunit;

public class QuickDrawTests
{
    const string Open = "call UI_QuickDraw_Creator Show UIQrPara Ready2Enter PlayingUI";

    /// <summary>
    /// The 12 frames let the stake screen open before accept; the returned run has 100 gold staked
    /// and round 1 started.
    /// </summary>
    static Play Duel(params string[] more)
    {
        Play play = new Play();
        play.Run("scene game", Open, "frames 12", "click uiQdReady/buttonAccept");
        play.Run(more);
        return play;
    }

    [Fact]
    public void AcceptTakesTheStakeAndStartsTheDuel()
    {
        Play play = new Play();
        play.Run("scene game", Open, "frames 12");
        // A new run stakes 100 by default and starts with 1000 gold.
        string bet = play.Run("show UI_QuickDraw", "show uiBackMoneyBlood");
        Assert.Contains("lBetNum \"100\"", bet);
        Assert.Contains("lGold \"1000\"", bet);
        play.Run("click uiQdReady/buttonAccept");
        // Accept takes the stake from the save and the money bar label at once, 1000 to 900.
        Assert.Equal("900", play.Get("GameDataSave.Gold"));
        Assert.Equal("900", play.Get("UI_BackMoneyBlood.lGold.text"));
        string duel = play.Run("show UI_QuickDraw");
        Assert.Contains("lRountNum \"ROUND:1\"", duel);
        Assert.Contains("lWords \"Round 1\"", duel);
        Assert.Equal("1", play.Get("Time.timeScale"));
    }

    [Fact]
    public void StakeMovesBy50Between50And500()
    {
        Play play = new Play();
        // Two steps down from 100 stop at 50; ten steps up from 50 would give 550 but stop at 500.
        play.Run("scene game", Open, "frames 12", "click uiQdReady/buttonSub", "click uiQdReady/buttonSub");
        Assert.Equal("50", play.Get("UI_QuickDrawEnter.lBetNum.text"));
        for (int i = 0; i < 10; i++) play.Run("click uiQdReady/buttonAdd");
        Assert.Equal("500", play.Get("UI_QuickDrawEnter.lBetNum.text"));
        play.Run("click uiQdReady/buttonAccept");
        Assert.Equal("500", play.Get("QuickDrawCtrl.betNumber"));
        // The duel stakes 500, leaving 500 of the 1000 gold.
        Assert.Equal("500", play.Get("GameDataSave.Gold"));
    }

    [Fact]
    public void TooLittleMoneyAsksTheStoreAndTakesNothing()
    {
        Play play = new Play();
        // 99 gold is below the 100 stake, so accept opens the store, takes nothing and keeps the
        // stake screen.
        play.Run("scene game", "set GameDataSave.Gold 99", Open, "frames 12");
        Assert.Contains("UMM_Store_Show", play.Run("click uiQdReady/buttonAccept"));
        Assert.Equal("99", play.Get("GameDataSave.Gold"));
        Assert.Contains("uiQdReady", play.Run("show UI_QuickDraw"));
        // Switched to gems and reopened, the 20 gems a run has are still short of 100, so the
        // store opens and gems stay 20.
        play.Run("set UI_QuickDrawEnter.priceType Gem", "call UI_QuickDraw_Creator SetCurrentWindow Ready2Enter PlayingUI", "frames 12");
        Assert.Contains("UMM_Store_Show", play.Run("click uiQdReady/buttonAccept"));
        Assert.Equal("20", play.Get("GameDataSave.Gem"));
    }

    [Theory]
    [InlineData("click uiQdReady/buttonBack")]
    [InlineData("key Escape")]
    public void BackClosesTheMiniGameAndGivesTheHudBack(string back)
    {
        Play play = new Play();
        // HUD buttons are disabled before the game opens, so the checks below show that back turns
        // them on again.
        play.Run("scene game", "call UI_PlayingUI_Creator DisableButtons", Open, "frames 12", back, "frames 12");
        // Only the root line follows the echo: the mini-game window has no child screen left.
        Assert.Equal("> show UI_QuickDraw\nUI_QuickDraw\n", play.Run("show UI_QuickDraw"));
        Assert.Contains("buttonPause (on)", play.Run("show uiPlayingUI"));
        Assert.Contains("UMM_Store_Show (GoldAdd)", play.Run("click buttonGoldAdd"));
        Assert.Equal("1", play.Get("Time.timeScale"));
    }

    [Fact]
    public void ShootingTouchAndGiveUp()
    {
        // A full-screen press during shooting reaches InputPool as a touch.
        Play play = Duel("press uiQdShooting/buttonFullScreen true");
        Assert.Equal("True", play.Get("InputPool.HasTouchedScreen"));
        // Back during shooting stops time, turns back off and opens the give-up prompt.
        play.Run("click uiQdShooting/buttonBack", "frames 12");
        Assert.Equal("0", play.Get("Time.timeScale"));
        Assert.Contains("buttonBack (off)", play.Run("show uiQdShooting"));
        // No closes the prompt, lets time run and turns back on; Yes goes to the game-over screen.
        play.Run("click uiGiveUp/buttonNo", "frames 12");
        Assert.Equal("1", play.Get("Time.timeScale"));
        string shooting = play.Run("show uiQdShooting");
        Assert.Contains("buttonBack (on)", shooting);
        Assert.DoesNotContain("uiGiveUp", shooting);
        play.Run("click uiQdShooting/buttonBack", "frames 12", "click uiGiveUp/buttonYes");
        Assert.Contains("uiQdGameOver", play.Run("show UI_QuickDraw"));
    }

    [Fact]
    public void DuelCallsShowBannersAndMarks()
    {
        // Round 3 is set and shown, a failure is shown, and the can-shoot mark is turned on, set
        // to can-shoot and tied to GameCtrl with the camera before GameCtrl moves to (-2, 1, 0).
        Play play = Duel("set QuickDrawCtrl.currentRound 3", "call UI_QuickDraw_Creator ShowShootingRound",
            "call UI_QuickDraw_Creator UpdateShowingState", "call UI_QuickDraw_Creator ShowShootingFailed",
            "call UI_QuickDraw_Creator SetCanShootUiActive true", "call UI_QuickDraw_Creator SetCanShootUiCanShoot true",
            "set GameCtrl.transform.position 1 0.5 0", "call UI_QuickDraw_Creator SetCanShootUiTarget GameCtrl Camera Camera",
            "set GameCtrl.transform.position -2 1 0");
        string shown = play.Run("show UI_QuickDraw");
        Assert.Contains("\"Round 3\"", shown);
        Assert.Contains("\"ROUND:3\"", shown);
        Assert.Contains("\"Fail\"", shown);
        Assert.Contains("SpriteCanShoot [UI_Duel_green]", shown);
        // The mark follows its target's later position, not the one it had when tied.
        Assert.Equal("(-2.0, 1.0, 0.0)", play.Get("UIFollowing.transform.position"));
        play.Run("call UI_QuickDraw_Creator SetCanShootUiCanShoot false");
        // Can-shoot off switches the sprite from UI_Duel_green to UI_Duel_red.
        Assert.Equal("UI_Duel_red", play.Get("UI_QuickDrawShooting.SpriteCanShoot.spriteName"));
    }

    [Fact]
    public void JoystickMovesFillTheInputPool()
    {
        Play play = Duel("call UI_QuickDraw_Creator SetMyJoystickEnable true", "press uiJoystick true");
        Assert.Equal("True", play.Get("InputPool.IsTouchRockBegin"));
        // After drags of (30, 40) and (5, -10), the earlier position is (30, 40) and the current
        // one is their sum, (35, 30).
        play.Run("call UI_Joystick OnDrag 30 40", "call UI_Joystick OnDrag 5 -10");
        Assert.Equal("(30.0, 40.0)", play.Get("InputPool.RockPreTouchingPos"));
        Assert.Equal("(35.0, 30.0)", play.Get("InputPool.RockTouchingPos"));
        play.Run("press uiJoystick false");
        Assert.Equal("False", play.Get("InputPool.IsTouchingRock"));
        Assert.Equal("True", play.Get("InputPool.isTouchRockEnd"));
        play.Run("call UI_QuickDraw_Creator SetMyJoystickEnable false");
        // With the joystick off, a press is dropped.
        Assert.Contains("dropped", play.Run("press uiJoystick true"));
    }

    [Fact]
    public void ResultsPayTheWinningsWithTheBonusAndCount()
    {
        // Round 6, 200 won and a 0.25 gold bonus: winnings are 200 × 1.25 = 250, so gold goes from
        // 900 after the stake to 1150.
        Play play = Duel("set QuickDrawCtrl.currentRound 6", "set QuickDrawCtrl.winNumber 200",
            "bonus GetMoreGold 0.25");
        string log = play.Run("call UI_QuickDraw_Creator SetCurrentWindow GameOver PlayingUI");
        Assert.Contains("audio: win", log);
        Assert.Equal("1150", play.Get("GameDataSave.Gold"));
        string shown = play.Run("show uiQdGameOver");
        Assert.Contains("lBetNum \"100\"", shown);
        Assert.Contains("lWinNum \"250\"", shown);
        // The screen shows 5 rounds while currentRound is 6, and the mission round count gets 6.
        Assert.Contains("lRound \"5\"", shown);
        Assert.Equal("1", play.Get("DailyMissionLoader.realtimeData.hasPlayQuickDraw"));
        Assert.Equal("1", play.Get("AchievementLoader.realtimeData.play_draw_num"));
        Assert.Equal("1", play.Get("AchievementLoader.realtimeData.finish_draw_than_5_round"));
        // Results also fill the daily mission, achievement and mission data and start the
        // mission-scale effect.
        Assert.Equal("250", play.Get("MissionCtrl.m_dMissionSpecialData.winGoldNumber"));
        Assert.Equal("6", play.Get("MissionCtrl.m_dMissionData.QuickDrawCurrentRounds"));
        Assert.Equal("True", play.Get("UI_PlayingUI.isMissionScaling"));
    }

    [Fact]
    public void LossPlaysTheLoseSoundAndFiveRoundsAreNoAchievement()
    {
        // Winnings of 99, below the 100 stake, play the lose sound and bring gold to 999; round 5
        // does not count for the more-than-5-round achievement.
        Play play = Duel("set QuickDrawCtrl.currentRound 5", "set QuickDrawCtrl.winNumber 99");
        Assert.Contains("audio: lose", play.Run("call UI_QuickDraw_Creator SetCurrentWindow GameOver PlayingUI"));
        Assert.Equal("999", play.Get("GameDataSave.Gold"));
        Assert.Equal("0", play.Get("AchievementLoader.realtimeData.finish_draw_than_5_round"));
    }

    [Fact]
    public void ResultsWithoutAMissionControllerStillEndTheShow()
    {
        Play play = Duel("set QuickDrawCtrl.winNumber 300");
        // With the mission controller destroyed, results still run with no error and show the
        // small ad within 10 frames.
        UnityEngine.Object.Destroy(MissionCtrl.GetInstance().gameObject);
        string log = play.Run("call UI_QuickDraw_Creator SetCurrentWindow GameOver PlayingUI", "frames 10");
        Assert.DoesNotContain("error", log);
        Assert.Contains("android: showFullScreenSmall", log);
    }

    [Fact]
    public void GemStakeIsPaidBackInGemsWithoutTheGoldBonus()
    {
        Play play = new Play();
        // A gem stake takes 100 of 200 gems.
        play.Run("scene game", "set GameDataSave.Gem 200", Open, "set UI_QuickDrawEnter.priceType Gem",
            "call UI_QuickDraw_Creator SetCurrentWindow Ready2Enter PlayingUI", "frames 12", "click uiQdReady/buttonAccept");
        Assert.Equal("100", play.Get("GameDataSave.Gem"));
        play.Run("set QuickDrawCtrl.winNumber 300", "bonus GetMoreGold 0.5",
            "call UI_QuickDraw_Creator SetCurrentWindow GameOver PlayingUI");
        // 300 won comes back in gems, 100 + 300 = 400, with no gold bonus, and gold stays 1000.
        Assert.Equal("400", play.Get("GameDataSave.Gem"));
        Assert.Equal("1000", play.Get("GameDataSave.Gold"));
        Assert.Contains("sWinType [Gem]", play.Run("show uiQdGameOver"));
    }

    [Fact]
    public void RetryGoesBackToTheBetAndLeaveGivesTheHudBack()
    {
        // After giving up and retrying, the stake screen is back and the money bar shows gems.
        Play play = Duel("click uiQdShooting/buttonBack", "frames 12", "click uiGiveUp/buttonYes", "click uiQdGameOver/buttonRetry", "frames 12");
        string bet = play.Run("show UI_QuickDraw", "show uiBackMoneyBlood");
        Assert.Contains("uiQdReady", bet);
        Assert.Contains("coinGem", bet);
        Assert.Contains("ui_button_close", play.Run("key Escape", "frames 12"));
        play.Run("call UI_QuickDraw_Creator Show UIQrPara Ready2Enter PlayingUI", "frames 12");
        // Leaving after results closes the mini game and hides the joystick, and the HUD works
        // again with time running.
        play.Run("click uiQdReady/buttonAccept", "call UI_QuickDraw_Creator SetMyJoystickEnable true",
            "call UI_QuickDraw_Creator SetCurrentWindow GameOver PlayingUI", "click uiQdGameOver/buttonLeave", "frames 12");
        Assert.Equal("> show UI_QuickDraw\nUI_QuickDraw\n", play.Run("show UI_QuickDraw"));
        Assert.Equal("> show uiJoystick\n", play.Run("show uiJoystick"));
        Assert.Contains("UMM_Store_Show (GoldAdd)", play.Run("click buttonGoldAdd"));
        Assert.Equal("1", play.Get("Time.timeScale"));
        // Opened with Pause as the caller and HUD buttons disabled, leave does not turn the pause
        // button back on.
        play.Run("call UI_PlayingUI_Creator DisableButtons", "call UI_QuickDraw_Creator Show UIQrPara Ready2Enter Pause", "frames 12",
            "click uiQdReady/buttonAccept", "call UI_QuickDraw_Creator SetCurrentWindow GameOver Pause", "click uiQdGameOver/buttonLeave");
        Assert.Contains("buttonPause (off)", play.Run("show uiPlayingUI"));
    }
}
