/*
 * Accepts one main or branch mission, plays the matching mini-game through to its results, and
 * checks that the mission-success screen names that mission and that the received flag is cleared.
 * Quick draw and shooting practice are ended by giving up, which still completes the mission.
 * Blackjack shows success only after a winning hand.
 */
using Xunit;

/// <summary>A received small-game mission is won from each mini-game's results screen.</summary>
public class SmallGameMissionTests
{
    [Fact]
    public void QuickDrawResultsWinTheReceivedMission()
    {
        Play play = new Play();
        play.Run("scene game", "call MissionCtrl AcceptMission Main 1", "call UI_QuickDraw_Creator Show UIQrPara Ready2Enter PlayingUI", "frames 12",
            "click uiQdReady/buttonAccept", "click uiQdShooting/buttonBack", "frames 12", "click uiGiveUp/buttonYes", "frames 12");
        // High Noon is the main mission 1 accepted above.
        Assert.Contains("\"High Noon\"", play.Run("show uiMSuccess/lMissionName"));
        Assert.Equal("False", play.Get("GameDataSave.ReceivedCurMissionMain"));
    }

    [Fact]
    public void ShootPracticeResultsWinTheReceivedMission()
    {
        Play play = new Play();
        play.Run("scene game", "call MissionCtrl AcceptMission Branch 0", "call UI_ShootPractice_Creator Show UISpPara Ready2Enter PlayingUI", "frames 12",
            "click buttonAccept", "frames 3", "click uiSpShooting/buttonBack", "frames 12", "click buttonYes", "frames 12");
        // Bottle Shooting is the branch mission 0 accepted above.
        Assert.Contains("\"Bottle Shooting\"", play.Run("show uiMSuccess/lMissionName"));
        Assert.Equal("False", play.Get("GameDataSave.ReceivedCurMissionBranch"));
    }

    [Fact]
    public void TwentyOneWinsTheReceivedMissionOnlyOnAWin()
    {
        Play play = new Play();
        string[] hand = { "call UI_TwentyOne_Creator Show UIToPara Ready2Enter PlayingUI", "frames 12", "click uiEnter/buttonPlay" };
        play.Run("scene game", "call MissionCtrl AcceptMission Branch 1");
        play.Run(hand);
        // Seed 2 deals a hand the dealer wins after the stand, so no success screen appears.
        play.Run("set Random.seed 2", "click uiBet/buttonBet", "click uiHSD/buttonStand", "frames 80");
        Assert.DoesNotContain("\"Blackjack Night\"", play.Run("show uiMSuccess/lMissionName"));
        // Retry with seed 1 gives a winning hand, and that completes Blackjack Night.
        play.Run("click uiCalculate/buttonRetry", "set Random.seed 1", "click uiBet/buttonBet", "click uiHSD/buttonStand", "frames 80");
        Assert.Contains("\"Blackjack Night\"", play.Run("show uiMSuccess/lMissionName"));
    }
}
