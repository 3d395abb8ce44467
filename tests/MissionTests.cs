/*
 * Checks the mission dialogs (accept, success, failed and give up) and the MissionCtrl and save
 * state under them, all through Play commands. Open builds the creator call that every case uses
 * to bring up a dialog for a window kind, mission type and id, with PlayingUI as the caller. The
 * first group follows each dialog's buttons; the second checks the rules behind them: replay
 * rewards, challenges paid once, small-game wins, free continues counted per day, and the failure
 * count that decides between an ad, the special offer and a tutorial. Gold and gems are read
 * against the 1000 and 20 a new run has, as the other cases read them.
 */
using Xunit;

/// <summary>The mission dialogs (accept, success, failed, give up) and the mission control under them.</summary>
public class MissionTests
{
    /// <summary>
    /// Example: Open("MissionAccept", "Branch", 2) gives "call UI_MissionRelate_Creator Show
    /// UIMissionRelatePara MissionAccept PlayingUI Branch 2"; with the defaults the mission is Main
    /// 0.
    /// </summary>
    static string Open(string window, string type = "Main", int id = 0)
    {
        return "call UI_MissionRelate_Creator Show UIMissionRelatePara " + window + " PlayingUI " + type + " " + id;
    }

    // ---- the jobs ----

    [Fact]
    public void AcceptShowsTheOfferAndAcceptMakesItTheReceivedMission()
    {
        Play play = new Play();
        // Escape closes an offer without accepting it, so branch 2 is not received.
        play.Run("scene game", Open("MissionAccept", "Branch", 2), "key Escape", "frames 12");
        Assert.Equal("False", play.Get("GameDataSave.ReceivedCurMissionBranch"));
        string shown = play.Run(Open("MissionAccept", "Main", 1), "show uiMAccept");
        Assert.Contains("lMissionTitle \"MAIN QUEST\"", shown);
        Assert.Contains("lMissionName \"High Noon\"", shown);
        // Main 1 lists gold rewards in slots 0 and 2 (800 and 300) and one extra gem reward; with
        // a single challenge there is no second description and no second extra item.
        Assert.Contains("rewardNormalItem0\n    spriteReward [Gold]\n    labelRewardNum \"x800\"", shown);
        Assert.Contains("rewardNormalItem2\n    spriteReward [Gold]\n    labelRewardNum \"x300\"", shown);
        Assert.Contains("rewardExtraItem0\n    spriteReward [Gem]\n    labelRewardNum \"x2\"", shown);
        Assert.Contains("labelExtra1 \"Win 300 gold in the duel\"", shown);
        Assert.DoesNotContain("ExtraDescibe2", shown);
        Assert.DoesNotContain("rewardExtraItem1", shown);
        // The accept dialog stops time while it is open; accepting lets it run again and saves the
        // main mission as received with id 1.
        Assert.Equal("0", play.Get("Time.timeScale"));
        play.Run("click uiMAccept/buttonAccept", "frames 12");
        Assert.Equal("1", play.Get("Time.timeScale"));
        Assert.Equal("True", play.Get("GameDataSave.ReceivedCurMissionMain"));
        Assert.Equal("1", play.Get("GameDataSave.MissionMainID"));
        // While main 1 is received, an offer for branch 2 shows "Accepted" with no accept button,
        // and the name shown is still High Noon.
        shown = play.Run(Open("MissionAccept", "Branch", 2), "show uiMAccept");
        Assert.DoesNotContain("buttonAccept", shown);
        Assert.Contains("lMissionAccepted \"Accepted\"", shown);
        Assert.Contains("lMissionName \"High Noon\"", shown);
        // Back closes the dialog and leaves the branch mission not received.
        play.Run("click uiMAccept/buttonBack", "frames 12");
        Assert.DoesNotContain("uiMAccept", play.Run("show UI_MissionRelate"));
        Assert.Equal("False", play.Get("GameDataSave.ReceivedCurMissionBranch"));
    }

    [Fact]
    public void SuccessPaysTheRewardsMarksTheMissionAndOkSetsUpTheNext()
    {
        Play play = new Play();
        // Branch 1 is accepted with 600 gold won in the duel, which meets challenge 1 only, and a
        // 0.5 gold bonus in place.
        play.Run("scene game", "call MissionCtrl AcceptMission Branch 1",
            "set MissionCtrl.m_dMissionSpecialData.winGoldNumber 600",
            "bonus GetMoreGold 0.5");
        string shown = play.Run(Open("MissionSuccess"), "show uiMSuccess");
        Assert.Contains("lMissionName \"Blackjack Night\"", shown);
        Assert.Contains("labelRewardNum \"x600\"", shown);
        Assert.Contains("spriteExtra1 [UI_SpecialMission_Finished]", shown);
        Assert.Contains("spriteExtra2 [UI_SpecialMission_NoHave]", shown);
        // Meeting one challenge draws one star; a branch success shows the plain OK panel, not
        // OK-and-replay.
        Assert.Contains("stars1", shown);
        Assert.DoesNotContain("stars2", shown);
        Assert.DoesNotContain("objectOkReplay", shown);
        // Gold goes from 1000 to 1600 and gems from 20 to 23, and the money bar shows the new gold
        // at once.
        Assert.Equal("1600", play.Get("GameDataSave.Gold"));
        Assert.Equal("23", play.Get("GameDataSave.Gem"));
        Assert.Contains("lGold \"1600\"", play.Run("show uiBackMoneyBlood"));
        // Paying out also ends the mission: it is no longer received, and the branch record is
        // marked finished with challenge 1 done.
        Assert.Equal("False", play.Get("GameDataSave.ReceivedCurMissionBranch"));
        Assert.True(MissionBranchLoader.GetMissionBranchRealData(1).hasFinished);
        Assert.True(MissionBranchLoader.GetMissionBranchRealData(1).hasFinishedSpecial1);
        // OK asks for the next main mission, here 0, lets time run and does not start the
        // mission-scale effect.
        Assert.Contains("mission: next main mission 0", play.Run("click uiMSuccess/objectOk/buttonOK2", "frames 12"));
        Assert.Equal("1", play.Get("Time.timeScale"));
        Assert.Equal("False", play.Get("UI_PlayingUI.isMissionScaling"));
    }

    [Fact]
    public void FailedContinuePaysFiveGemsOrAsksTheStoreAndStaysOpen()
    {
        Play play = new Play();
        // Blood is set to 0 for the failed dialog; after 12 frames it shows the main 2 name.
        play.Run("scene game", "call MissionCtrl AcceptMission Main 2", "set MyPlayerLoader.realtimeData.current_blood 0",
            Open("MissionFailed_RetryContinue"), "frames 12");
        Assert.Contains("lMissionName \"Canyon Cleanup\"", play.Run("show uiMFailed"));
        // Continue costs 5 gems (20 to 15), recovers the player at 100 blood and lets time run.
        Assert.Contains("player: recovered, blood 100", play.Run("click buttonContinue", "frames 12"));
        Assert.Equal("15", play.Get("GameDataSave.Gem"));
        Assert.Equal("1", play.Get("Time.timeScale"));
        // With only 4 gems, continue opens the gem store instead, takes nothing, keeps time
        // stopped and leaves the dialog open with continue still on.
        play.Run("set GameDataSave.Gem 4", Open("MissionFailed_RetryContinue"));
        Assert.Contains("UMM_Store_Show (StoreParam Gem MissionRelateUI)", play.Run("click buttonContinue", "frames 12"));
        Assert.Equal("4", play.Get("GameDataSave.Gem"));
        Assert.Equal("0", play.Get("Time.timeScale"));
        Assert.Contains("buttonContinue (on)", play.Run("show uiMFailed"));
    }

    [Fact]
    public void FailedRetryRestartsAdContinuesFreeAndStoreAsksTheWeaponShop()
    {
        Play play = new Play();
        // finishRound 3 meets challenge 2, so the failed dialog marks challenge 2 done and
        // challenge 1 not; the retry-only kind has no continue button.
        play.Run("scene game", "call MissionCtrl AcceptMission Branch 1", "set MissionCtrl.m_dMissionSpecialData.finishRound 3",
            "set MyPlayerLoader.realtimeData.current_blood 0", Open("MissionFailed_Retry"));
        string shown = play.Run("show uiMFailed");
        Assert.Contains("spriteExtra1 [UI_SpecialMission_NoHave]", shown);
        Assert.Contains("spriteExtra2 [UI_SpecialMission_Finished]", shown);
        Assert.DoesNotContain("buttonContinue", shown);
        string log = play.Run("click objectRetry/buttonRetry", "frames 12");
        // Retry restarts the same mission: it stays received and the round count goes back to 0.
        Assert.Contains("mission: retry\nplayer: recovered, blood 100", log);
        Assert.Equal("True", play.Get("GameDataSave.ReceivedCurMissionBranch"));
        Assert.Equal("0", play.Get("MissionCtrl.m_dMissionSpecialData.finishRound"));
        play.Run(Open("MissionFailed_RetryContinue"), "frames 12");
        // A watched ad continues the player with no gem cost; gems stay at 20.
        Assert.Contains("ShowUnityAds (watched)\nplayer: recovered", play.Run("click btUnityAds", "frames 12"));
        Assert.Equal("20", play.Get("GameDataSave.Gem"));
        play.Run(Open("MissionFailed_Retry"));
        // The store button opens the weapon shop, hides the failed dialog and lets time run.
        Assert.Contains("UMM_Shop_Show (ShopParam Weapon MissionRelateUI_MissionFailed)", play.Run("click uiMFailed/buttonStore", "frames 12"));
        Assert.Equal("False", play.Get("UI_MissionFailed.gameObject.active"));
        Assert.Equal("1", play.Get("Time.timeScale"));
    }

    [Fact]
    public void GiveUpFromAFightRetriesOrDropsTheMission()
    {
        Play play = new Play();
        play.Run("scene game", "call MissionCtrl AcceptMission Branch 2", Open("MissionGiveUp"));
        // From a fight, give up offers retry for a side mission, which restarts it.
        Assert.Contains("mission: retry", play.Run("click uiMGiveUp/buttonRetry", "frames 12"));
        // Escape on give up keeps the mission received and lets time run.
        play.Run(Open("MissionGiveUp"), "key Escape", "frames 12");
        Assert.Equal("True", play.Get("GameDataSave.ReceivedCurMissionBranch"));
        Assert.Equal("1", play.Get("Time.timeScale"));
        string log = play.Run(Open("MissionGiveUp"), "click uiMGiveUp/buttonGiveUp", "frames 12");
        // Giving up a side mission logs its id, drops it and asks for the next main mission.
        Assert.Contains("side_quest_giveup 2\nmission: dropped\nmission: next main mission 0", log);
        Assert.Equal("False", play.Get("GameDataSave.ReceivedCurMissionBranch"));
        play.Run("call MissionCtrl AcceptMission Main 2");
        // A main mission gives no retry on give up, and the give-up button sits at local position
        // zero.
        string shown = play.Run(Open("MissionGiveUp"), "show uiMGiveUp");
        Assert.DoesNotContain("buttonRetry", shown);
        Assert.Equal("(0.0, 0.0, 0.0)", play.Get("UI_MissionGiveUp.buttonGiveUp.transform.localPosition"));
    }

    [Fact]
    public void GiveUpFromTheFailedDialogGoesThroughIt()
    {
        Play play = new Play();
        // Here give up is reached from the failed dialog, which then shows the give-up dialog with
        // retry on.
        play.Run("scene game", "call MissionCtrl AcceptMission Branch 2", "set MyPlayerLoader.realtimeData.current_blood 0",
            Open("MissionFailed_Retry"), "click uiMFailed/buttonGiveUp");
        Assert.Contains("buttonRetry (on)", play.Run("show uiMGiveUp"));
        // Giving up from there drops the mission, asks for the next main mission and recovers the
        // player at 10 blood, then every mission dialog closes.
        Assert.Contains("mission: dropped\nmission: next main mission 0\nplayer: recovered, blood 10", play.Run("click uiMGiveUp/buttonGiveUp", "frames 12"));
        Assert.DoesNotContain("uiM", play.Run("show UI_MissionRelate"));
        Assert.Equal("1", play.Get("Time.timeScale"));
        // Retry from the same path keeps main 0 received, recovers the player at 100 blood and
        // closes all mission dialogs.
        play.Run("call MissionCtrl AcceptMission Main 0", "set MyPlayerLoader.realtimeData.current_blood 0",
            Open("MissionFailed_Retry"), "click uiMFailed/buttonGiveUp", "click uiMGiveUp/buttonRetry", "frames 12");
        Assert.Equal("True", play.Get("GameDataSave.ReceivedCurMissionMain"));
        Assert.Equal("100", play.Get("MyPlayerLoader.realtimeData.current_blood"));
        Assert.DoesNotContain("uiM", play.Run("show UI_MissionRelate"));
    }

    // ---- the rules they rest on ----

    [Fact]
    public void AcceptListsReplayRewardsOnceFinishedAndOnlyUnmetChallenges()
    {
        Play play = new Play();
        play.Run("scene game");
        // Branch 1 is marked finished with challenge 1 met before the offer opens.
        MissionBranchLoader.GetMissionBranchRealData(1).hasFinished = true;
        MissionBranchLoader.GetMissionBranchRealData(1).hasFinishedSpecial1 = true;
        string shown = play.Run(Open("MissionAccept", "Branch", 1), "show uiMAccept");
        Assert.Contains("lMissionTitle \"SIDE QUEST\"", shown);
        // A finished mission offers its replay reward, 150 gold in one slot, and only challenge 2
        // with its 300 gold; challenge 1's description is gone.
        Assert.Contains("rewardNormalItem0\n    spriteReward [Gold]\n    labelRewardNum \"x150\"", shown);
        Assert.DoesNotContain("rewardNormalItem1", shown);
        Assert.Contains("rewardExtraItem0\n    spriteReward [Gold]\n    labelRewardNum \"x300\"", shown);
        Assert.DoesNotContain("ExtraDescibe1", shown);
        Assert.Contains("labelExtra2 \"Play 3 hands\"", shown);
    }

    [Fact]
    public void AReplayPaysReplayRewardsAndEachChallengeOnlyOnce()
    {
        Play play = new Play();
        // Branch 1 is cleared once with challenge 1, then replayed meeting both challenges, with
        // gold and gems set to 0 first.
        play.Run("scene game", "call MissionCtrl AcceptMission Branch 1", "set MissionCtrl.m_dMissionSpecialData.winGoldNumber 600",
            Open("MissionSuccess"), "frames 12", "click objectOk/buttonOK2", "frames 12",
            "call MissionCtrl ReplayMission Branch 1", "set MissionCtrl.m_dMissionSpecialData.winGoldNumber 600",
            "set MissionCtrl.m_dMissionSpecialData.finishRound 3", "set GameDataSave.Gold 0", "set GameDataSave.Gem 0");
        string shown = play.Run(Open("MissionSuccess"), "show uiMSuccess");
        // The replay pays 150 replay gold plus 300 for challenge 2, giving 450; challenge 1's gems
        // are not paid again, so gems stay 0.
        Assert.Equal("450", play.Get("GameDataSave.Gold"));
        Assert.Equal("0", play.Get("GameDataSave.Gem"));
        // Both challenges met draws two stars, yet only challenge 2's reward is listed.
        Assert.Contains("stars2", shown);
        Assert.Contains("rewardExtraItem0\n    spriteReward [Gold]\n    labelRewardNum \"x300\"", shown);
        Assert.DoesNotContain("rewardExtraItem1", shown);
    }

    [Fact]
    public void FirstClearOfMainZeroOpensTheMissionScaleAndReplayAcceptsAgain()
    {
        Play play = new Play();
        // Main 0 is cleared with no challenge data set, and two stars show.
        play.Run("scene game", "call MissionCtrl AcceptMission Main 0", Open("MissionSuccess"), "frames 12");
        Assert.Contains("stars2", play.Run("show uiMSuccess"));
        // OK from the OK-and-replay panel starts the mission-scale effect and moves the main id to
        // 1.
        play.Run("click objectOkReplay/buttonOK", "frames 12");
        Assert.Equal("True", play.Get("UI_PlayingUI.isMissionScaling"));
        Assert.Equal("1", play.Get("GameDataSave.MissionMainID"));
        // Replay after a branch 2 success accepts it again with the same id and lets time run.
        play.Run("call MissionCtrl AcceptMission Branch 2", Open("MissionSuccess"), "click objectOkReplay/buttonReplay", "frames 12");
        Assert.Equal("True", play.Get("GameDataSave.ReceivedCurMissionBranch"));
        Assert.Equal("2", play.Get("GameDataSave.MissionBranchID"));
        Assert.Equal("1", play.Get("Time.timeScale"));
    }

    [Fact]
    public void ASmallGameWinOpensSuccessOnlyForThatGamesMission()
    {
        Play play = new Play();
        play.Run("scene game", "call MissionCtrl AcceptMission Branch 0");
        int id = GameCtrl.GetInstance().m_MissionEntity.ID();
        // A QuickDraw win sent to the mission entity is not this mission's game, so branch 0 stays
        // received; a ShootPractice win opens success and ends it.
        MessageDispatcher.Instance.DispatchMsg(-1, id, FSMMessageType.Mission_SmallGameWin, MiniGameType.QuickDraw);
        Assert.Equal("True", play.Get("GameDataSave.ReceivedCurMissionBranch"));
        MessageDispatcher.Instance.DispatchMsg(-1, id, FSMMessageType.Mission_SmallGameWin, MiniGameType.ShootPractice);
        Assert.Contains("lMissionName \"Bottle Shooting\"", play.Run("show uiMSuccess"));
        Assert.Equal("False", play.Get("GameDataSave.ReceivedCurMissionBranch"));
    }

    [Fact]
    public void FreeContinuesShowWhatIsLeftTodayAndCountPerDay()
    {
        Play play = new Play();
        play.Run("scene game", "call MissionCtrl AcceptMission Main 2",
            "bonus FreeContinueTimes 2", Open("MissionFailed_RetryContinue"));
        Assert.Contains("lFreeTimes \"x2\"", play.Run("show objectRetryContinue"));
        play.Run("click buttonContinue", "frames 12", Open("MissionFailed_RetryContinue"));
        Assert.Contains("lFreeTimes \"x1\"", play.Run("show objectRetryContinue"));
        play.Run("click buttonContinue", "frames 12", Open("MissionFailed_RetryContinue"));
        string shown = play.Run("show objectRetryContinue");
        // With none left the cost of 5 shows instead; the two free continues took no gems, so gems
        // are still 20.
        Assert.Contains("labelCost \"5\"", shown);
        Assert.DoesNotContain("lFreeTimes", shown);
        Assert.Equal("20", play.Get("GameDataSave.Gem"));
        // The paid continue takes 5 gems, and setting FreeRevivalDayTime to 1 brings back both
        // free continues on the next failure.
        play.Run("click buttonContinue", "frames 12", "set GameDataSave.FreeRevivalDayTime 1", Open("MissionFailed_RetryContinue"));
        Assert.Contains("lFreeTimes \"x2\"", play.Run("show objectRetryContinue"));
        Assert.Equal("15", play.Get("GameDataSave.Gem"));
    }

    [Fact]
    public void EachFailureInTurnShowsTheAdTheOfferOrTheBuyWeaponTutorial()
    {
        Play play = new Play();
        // The main tutorial counts as played, so failures go through the ad and offer turns.
        play.Run("scene game", "call MissionCtrl AcceptMission Main 2", "set GameDataSave.HasPlayedTutorial true");
        string fail = Open("MissionFailed_Retry");
        // Failures take turns: the first logs an ad tagged 1, the second the special offer, the
        // third an ad tagged 3; "frames 3000" gives the delayed effect time to show.
        Assert.Contains("1AndroidUnityInteract.showFullScreenSmall", play.Run(fail, "frames 12", "click buttonRetry", "frames 3000"));
        Assert.Contains("UMM_SpecialOffer_Show", play.Run(fail, "frames 12", "click buttonRetry", "frames 3000"));
        Assert.Contains("3AndroidUnityInteract.showFullScreenSmall", play.Run(fail, "frames 12", "click buttonRetry"));
        // The fourth failure logs no ad.
        Assert.DoesNotContain("showFullScreenSmall", play.Run(fail, "frames 12"));
        // With the ad counter set to 2 and 10000 gold, the next failure shows the buy-weapon
        // tutorial and puts the counter back to 0; retry then finishes the tutorial.
        play.Run("click buttonRetry", "frames 3000", "set UI_MissionFailed.MissionFailedTimesForAds 2", "set GameDataSave.Gold 10000");
        Assert.Contains("TutorialStep.MissionFailedBuyWeapon", play.Run(fail, "frames 12"));
        Assert.Equal("MissionFailedBuyWeapon", play.Get("UI_Tutorial.curStep"));
        Assert.Equal("0", play.Get("UI_MissionFailed.MissionFailedTimesForAds"));
        play.Run("click buttonRetry");
        Assert.Equal("FinishedAll", play.Get("UI_Tutorial.curStep"));
    }

    [Fact]
    public void TheFifthFailureOfOneSideMissionShowsTheGiveUpTutorialInsteadOfAnAd()
    {
        Play play = new Play();
        play.Run("scene game", "call MissionCtrl AcceptMission Branch 2", "set GameDataSave.HasPlayedTutorial true");
        string fail = Open("MissionFailed_Retry");
        // Four failures of branch 2 come first, each retried and given time.
        for (int i = 0; i < 4; i++) play.Run(fail, "frames 12", "click buttonRetry", "frames 3000");
        play.Run("set UI_MissionFailed.MissionFailedTimesForAds 2");
        // With the counter at 2, the fifth failure shows the close-give-up tutorial instead of an
        // ad and saves that it was played.
        string log = play.Run(fail, "frames 12");
        Assert.Contains("TutorialStep.MissionFailedCloseGiveUp", log);
        Assert.DoesNotContain("android: showFullScreenSmall", log);
        Assert.Equal("True", play.Get("GameDataSave.HasPlayedCloseGiveUp"));
        // The failure after that logs an ad tagged 4, and the counter is back to 0.
        Assert.Contains("4AndroidUnityInteract.showFullScreenSmall", play.Run("click buttonRetry", "frames 3000", fail, "frames 12"));
        Assert.Equal("0", play.Get("UI_MissionFailed.MissionFailedTimesForAds"));
    }
}
