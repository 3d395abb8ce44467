/*
 * Drives the game through the scripted Play harness to check the replay-mission panel: which tab
 * it opens on, how each tab orders its items, the one-time side description and replay tutorial,
 * and how closing and refreshes behave. Finished marks main and branch missions done before the
 * game scene loads and turns the replay tutorial off, so most cases start from a known save. Items
 * reads the panel's grid back as one string that can be compared. Run sends commands in order and
 * returns their log, and Get reads a single value afterwards.
 */
using System.Collections.Generic;
using Xunit;

/// <summary>The replay-mission list (main, side and daily tabs), its tutorial and its closing.</summary>
public class ReplayMissionTests
{
    /// <summary>
    /// Opens the panel from the in-game HUD, and every case that reads the list sends this first.
    /// </summary>
    const string Open = "click uiPlayingUI/buttonMission";

    // the items' titles in list order, a * after a finished one
    static string Items(Play play)
    {
        // Reads the "show uiGrid" dump line by line. A title line such as labelTitle "High Noon"
        // loses its 12-character prefix (the name, a space and the opening quote) and its closing
        // quote, which leaves High Noon.
        List<string> items = new List<string>();
        foreach (string line in play.Run("show uiGrid").Split('\n'))
        {
            string l = line.Trim();
            // A finished marker belongs to the title just above it, so the dump must list
            // objectFinished after its item's title; a marker before any title would index -1.
            if (l.StartsWith("labelTitle")) items.Add(l.Substring(12, l.Length - 13));
            else if (l == "objectFinished") items[items.Count - 1] += "*";
        }
        // Joined with " | ", so three items with only the last one finished read "Canyon Cleanup |
        // High Noon | Trouble at the Bar*".
        return string.Join(" | ", items);
    }

    static Play Finished(int[] main, params int[] branch)
    {
        Play play = new Play();
        // The flags are set on the loaders' data before "scene game", so the panel sees them when
        // it is first built.
        foreach (int id in main) MissionMainLoader.GetMissionMainRealData(id).hasFinished = true;
        foreach (int id in branch) MissionBranchLoader.GetMissionBranchRealData(id).hasFinished = true;
        // The tutorial flag is set to true so the replay tutorial never takes over the main tab in
        // cases that use this helper.
        play.Run("scene game", "set GameDataSave.HasShowReplayTutorial true");
        return play;
    }

    // ---- the jobs ----

    [Theory]
    [InlineData("ShowingDailyMission")]
    [InlineData("ShowingMainMission", "call MissionCtrl AcceptMission Main 2", "call MissionCtrl AcceptMission Branch 1")]
    [InlineData("ShowingSideMission", "call MissionCtrl AcceptMission Branch 1")]
    [InlineData("ShowingSideMission", "set MissionCtrl.ShouldNavMission true", "set MissionCtrl.NavMissionType Branch")]
    [InlineData("ShowingMainMission", "set MissionCtrl.ShouldNavMission true")]
    public void OpensOnTheReceivedThenTheNavigatedMissionsTabElseDailyAndStopsTime(string state, params string[] setup)
    {
        // The rows, in order: with nothing received or navigated the panel opens on daily. A
        // received main plus a received branch opens main, so main wins over side. A received
        // branch alone opens side. A navigation request opens its own type, and main when no type
        // is set. Every row must also leave Time.timeScale at 0 while the panel is open.
        Play play = Finished(new int[0]);
        play.Run(setup);
        // The state is read only after 12 frames have run.
        play.Run(Open, "frames 12");
        Assert.Equal(state, play.Get("UI_ReplayMission.curState"));
        Assert.Equal("0", play.Get("Time.timeScale"));
    }

    [Fact]
    public void MainTabListsTheReceivedTheFirstUnfinishedThenTheFinishedNewestFirst()
    {
        Play play = Finished(new[] { 0 });
        // Main 0 is finished and main 2 is received, so the received Canyon Cleanup leads, then
        // the first unfinished High Noon, then the finished Trouble at the Bar.
        play.Run("call MissionCtrl AcceptMission Main 2", Open);
        Assert.Equal("Canyon Cleanup | High Noon | Trouble at the Bar*", Items(play));
        play = Finished(new[] { 0, 1, 2 });
        // With nothing received the panel opens on daily, so the main tab has to be clicked. All
        // three missions are finished and are listed newest first, from id 2 down to 0.
        play.Run(Open, "click buttonMainMission");
        Assert.Equal("Canyon Cleanup* | High Noon* | Trouble at the Bar*", Items(play));
    }

    [Fact]
    public void SideTabListsTheReceivedTheNavigatedTheUnlockedUnfinishedThenTheFinished()
    {
        // branch mission i unlocks with main mission i: 2 is locked, but navigated to
        Play play = Finished(new[] { 0, 1 }, 0);
        // Main 0 and 1 and branch 0 are finished, and the panel navigates to branch 2. The
        // navigated Horse Thieves leads even though it is locked, then the unlocked unfinished
        // Blackjack Night, then the finished Bottle Shooting.
        play.Run("set MissionCtrl.ShouldNavMission true", "set MissionCtrl.NavMissionType Branch", "set MissionCtrl.NavMissionID 2", Open);
        Assert.Equal("Horse Thieves | Blackjack Night | Bottle Shooting*", Items(play));
        // Receiving branch 0, which is already finished, moves it to the front, ahead of the
        // navigation target that is still set.
        play.Run("key Escape", "frames 12", "call MissionCtrl AcceptMission Branch 0", Open);
        Assert.Equal("Bottle Shooting* | Horse Thieves | Blackjack Night", Items(play));
        play = Finished(new[] { 0, 1 }, 0);
        // Without navigation the locked branch 2 is not listed at all.
        play.Run(Open, "click buttonSideMission");
        Assert.Equal("Blackjack Night | Bottle Shooting*", Items(play));
    }

    [Fact]
    public void SideTabSaysNoMissionOrShowsItsDescriptionTheFirstTimeThereAreOneOrTwo()
    {
        Play play = Finished(new int[0]);
        // No main mission is finished, so no branch is unlocked and the side tab shows only the
        // no-mission label.
        string shown = play.Run(Open, "click buttonSideMission", "show UI_ReplayMission");
        Assert.Contains("labelSideNoMission", shown);
        Assert.DoesNotContain("labelSideDescribe", shown);
        // The flag is changed mid-game with no scene reload, and switching to daily and back
        // rebuilds the side list from the new flag.
        MissionMainLoader.GetMissionMainRealData(0).hasFinished = true;
        shown = play.Run("click buttonDailyMission", "click buttonSideMission", "show UI_ReplayMission");
        Assert.Contains("labelSideDescribe", shown);
        Assert.DoesNotContain("labelSideNoMission", shown);
        // This save flag is what stops the description from showing a second time.
        Assert.Equal("True", play.Get("GameDataSave.HasShowSideQuestDes"));
        shown = play.Run("click buttonDailyMission", "click buttonSideMission", "show UI_ReplayMission");
        Assert.DoesNotContain("labelSideDescribe", shown);
    }

    [Fact]
    public void DailyTabListsTheFinishedUntakenThenTheUndoneThenTheTaken()
    {
        Play play = new Play();
        // Written before the scene loads: quick-draw played once with its reward taken (reward
        // index 0), blackjack at 3 with no reward taken, and shooting practice untouched.
        DailyMissionRealtimeData daily = DailyMissionLoader.GetDailyMissionRealtimeData();
        daily.hasPlayQuickDraw = 1;
        daily.hasReward[0] = true;
        daily.hasPlayBlackjack = 3;
        play.Run("scene game", Open);
        // Blackjack, finished but not taken, comes first, then the undone shooting practice, then
        // the taken quick-draw. With no progress at all the order is quick-draw, shooting
        // practice, blackjack.
        Assert.Equal("Play 3 hands of blackjack* | Take a turn at the shooting practice | Play a quick-draw duel*", Items(play));
    }

    [Fact]
    public void TabButtonsSwitchListsAndTheItemsGrowAndShrink()
    {
        Play play = Finished(new[] { 0, 1 });
        play.Run(Open, "click buttonMainMission");
        Assert.Equal("Canyon Cleanup | High Noon* | Trouble at the Bar*", Items(play));
        play.Run("click buttonSideMission");
        Assert.Equal("Blackjack Night | Bottle Shooting", Items(play));
        // Only two item objects exist after switching to the side tab, so the item list is cut
        // down as well as refilled.
        Assert.Equal("[ItemPrefab(Clone), ItemPrefab(Clone)]", play.Get("UI_ReplayMission.replayMissionItem"));
        play.Run("click buttonDailyMission");
        // Back on the daily tab the list grows to three items again.
        Assert.Equal(3, Items(play).Split('|').Length);
        Assert.Equal("ShowingDailyMission", play.Get("UI_ReplayMission.curState"));
    }

    [Fact]
    public void ReplayTutorialShowsOnceAfterMainMissionZeroAndATapOrEscapeEndsIt()
    {
        // Built without Finished, so HasShowReplayTutorial keeps its default, and main 0 being
        // finished brings up the tutorial.
        Play play = new Play();
        MissionMainLoader.GetMissionMainRealData(0).hasFinished = true;
        string shown = play.Run("scene game", Open, "show UI_ReplayMission", "show uiTutorial");
        Assert.Contains("labelMainReplay", shown);
        Assert.Contains("lTutorial \"ClickSideMission\"", shown);
        Assert.Equal("ShowingMainMission", play.Get("UI_ReplayMission.curState"));
        // A single mouse tap clears the tutorial overlay.
        Assert.DoesNotContain("lTutorial", play.Run("mouse", "show uiTutorial"));
        // After the panel is closed, reopening falls back to daily and the replay label is gone,
        // so the tutorial ran only once.
        shown = play.Run("key Escape", "frames 12", Open, "show UI_ReplayMission");
        Assert.DoesNotContain("labelMainReplay", shown);
        Assert.Equal("ShowingDailyMission", play.Get("UI_ReplayMission.curState"));

        play = new Play();
        MissionMainLoader.GetMissionMainRealData(0).hasFinished = true;
        // Escape during the tutorial both ends it and closes the panel.
        play.Run("scene game", Open, "key Escape", "frames 12");
        Assert.DoesNotContain("lTutorial", play.Run("show uiTutorial"));
        Assert.Equal("False", play.Get("UI_ReplayMission.gameObject.active"));
        // once main mission 1 is finished too, no tutorial
        play = Finished(new[] { 0, 1 });
        // The flag is cleared again, yet with main 1 finished the panel opens on daily and no
        // tutorial shows.
        play.Run("set GameDataSave.HasShowReplayTutorial false", Open);
        Assert.Equal("ShowingDailyMission", play.Get("UI_ReplayMission.curState"));
    }

    [Fact]
    public void BackAndEscapeCloseItAndCheckTheMissionButtonUpdateStateOnlyWhileOpen()
    {
        Play play = new Play();
        // UpdateState runs once before the panel is opened. Progress set after opening does not
        // show until the next UpdateState call.
        play.Run("scene game", "call UI_ReplayMission_Creator UpdateState", Open, "set DailyMissionLoader.realtimeData.hasPlayQuickDraw 1");
        Assert.Equal("Play a quick-draw duel | Take a turn at the shooting practice | Play 3 hands of blackjack", Items(play));
        play.Run("call UI_ReplayMission_Creator UpdateState");
        Assert.Equal("Play a quick-draw duel* | Take a turn at the shooting practice | Play 3 hands of blackjack", Items(play));
        // Back hides the panel, sets time back to 1 and raises the HUD's isMissionScaling.
        play.Run("click UI_ReplayMission/buttonBack", "frames 12");
        Assert.Equal("False", play.Get("UI_ReplayMission.gameObject.active"));
        Assert.Equal("1", play.Get("Time.timeScale"));
        Assert.Equal("True", play.Get("UI_PlayingUI.isMissionScaling"));
        // While the panel is closed UpdateState leaves the items alone, so shooting practice (item
        // 1) keeps its finished mark hidden.
        play.Run("set DailyMissionLoader.realtimeData.hasPlayShootPractice 1", "call UI_ReplayMission_Creator UpdateState");
        Assert.False(UI_ReplayMission.instance.replayMissionItem[1].objectFinished.active);
        play.Run(Open, "key Escape", "frames 12");
        Assert.Equal("False", play.Get("UI_ReplayMission.gameObject.active"));
        Assert.Equal("1", play.Get("Time.timeScale"));
    }
}
