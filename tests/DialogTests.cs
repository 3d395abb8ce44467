/*
 * Drives the pause, warning and rate dialogs through Play, which runs text commands on a new game
 * run and returns what they print, including a "> command" echo line. Each case loads "scene
 * game", opens a window with a creator "call", then clicks, presses keys or runs frames, and
 * checks Time.timeScale, saved switches and the tree that "show" prints. Running "frames 12" after
 * a click or key gives the window time to finish before the check.
 */
using Xunit;

public class DialogTests
{
    [Fact]
    public void PauseStopsTimeAndDrawsTheSavedSwitches()
    {
        Play play = new Play();
        // Sound is saved as off before pause opens, so the sound sprite below must come from the
        // save; music keeps the on state a new run starts with.
        play.Run("scene game", "set GameDataSave.IsSFXOn false", "call UI_Pause_Creator Show UIWindows.PlayingUI", "frames 12");
        Assert.Equal("0", play.Get("Time.timeScale"));
        string shown = play.Run("show UI_Pause");
        Assert.Contains("spriteMusic [BT_daKaiNiu]", shown);
        Assert.Contains("spriteSound [BT_guanBiNiu]", shown);
        // With the achievement counter at the value a new run starts with, pause shows no
        // achievement marker.
        Assert.DoesNotContain("AchievementPoint", shown);
    }

    [Fact]
    public void PauseMarksARewardableAchievement()
    {
        Play play = new Play();
        // Setting play_draw_num to 5 before opening is enough to make pause draw the marker.
        play.Run("scene game", "set AchievementLoader.realtimeData.play_draw_num 5", "call UI_Pause_Creator Show UIWindows.PlayingUI");
        Assert.Contains("AchievementPoint", play.Run("show UI_Pause"));
    }

    [Fact]
    public void MusicAndSoundButtonsFlipTheSwitches()
    {
        Play play = new Play();
        play.Run("scene game", "call UI_Pause_Creator Show UIWindows.PlayingUI");
        // One click turns music off and saves it; the sprite then changes to BT_guanBiNiu, the
        // same one an off sound switch drew above.
        Assert.Contains("audio: music off", play.Run("click UI_Pause/buttonMusic"));
        Assert.Equal("False", play.Get("GameDataSave.IsMusicOn"));
        Assert.Contains("spriteMusic [BT_guanBiNiu]", play.Run("show UI_Pause"));
        Assert.Contains("audio: effects off", play.Run("click UI_Pause/buttonSound"));
        // A second click on the sound button must not play the ui_button_normal sound, and
        // afterwards IsSFXOn reads True again.
        Assert.DoesNotContain("audio: ui_button_normal", play.Run("click UI_Pause/buttonSound"));
        Assert.Equal("True", play.Get("GameDataSave.IsSFXOn"));
    }

    [Fact]
    public void AchievementsAndCharactersAreAskedFor()
    {
        Play play = new Play();
        play.Run("scene game", "call UI_Pause_Creator Show UIWindows.PlayingUI");
        // The achievement request names Pause as its caller.
        Assert.Contains("UMM_Achievement_Show (Pause)", play.Run("click UI_Pause/buttonAchevement"));
        Assert.Contains("UMM_Character_Show", play.Run("click UI_Pause/buttonCharacters"));
    }

    [Fact]
    public void MainMenuQuitsToTheVillageForTheUI()
    {
        Play play = new Play();
        play.Run("scene game", "call UI_Pause_Creator Show UIWindows.PlayingUI");
        // Leaving for the main menu also sets timeScale back to 1 and the scene state to ForUI.
        Assert.Contains("Application.LoadLevel(NoviceVillage)", play.Run("click UI_Pause/buttonMainMenu"));
        Assert.Equal("1", play.Get("Time.timeScale"));
        Assert.Equal("ForUI", play.Get("GameSceneCtrl.currentSceneState"));
    }

    [Fact]
    public void BackAndEscapeHidePauseAndBringTimeBack()
    {
        Play play = new Play();
        // Pause is opened here from the HUD's own pause button, not through its creator.
        play.Run("scene game", "click uiPlayingUI/buttonPause", "frames 12");
        Assert.Equal("0", play.Get("Time.timeScale"));
        play.Run("click UI_Pause/buttonBack", "frames 12");
        Assert.Equal("1", play.Get("Time.timeScale"));
        // Once back is clicked, "show" prints only its echo line, so stripping that leaves
        // nothing: the window is no longer in the tree.
        Assert.Equal("", play.Run("show UI_Pause").Replace("> show UI_Pause\n", ""));
        play.Run("call UI_Pause_Creator Show UIWindows.PlayingUI", "key Escape", "frames 12");
        Assert.Contains("False", play.Run("call UI_Pause_Creator IsShowing"));
    }

    [Fact]
    public void EscapeClosesOnlyTheSmallAdOverPause()
    {
        Play play = new Play();
        // The small full-screen ad sits above pause, so Escape goes to the ad: it logs
        // hideFullScreenSmall and timeScale stays 0 because pause is still up.
        play.Run("scene game", "call UI_Pause_Creator Show UIWindows.PlayingUI", "call AndroidUnityInteract showFullScreenSmall");
        Assert.Contains("hideFullScreenSmall", play.Run("key Escape", "frames 12"));
        Assert.Equal("0", play.Get("Time.timeScale"));
    }

    [Fact]
    public void WarningStopsTimeUntilClosed()
    {
        Play play = new Play();
        play.Run("scene game", "call UI_Warnning_Creator Show");
        Assert.Equal("0", play.Get("Time.timeScale"));
        play.Run("click UI_Warnning/buttonBack", "frames 12");
        Assert.Equal("1", play.Get("Time.timeScale"));
        // Escape closes the warning too; afterwards the warning has no buttonBack left to show.
        play.Run("call UI_Warnning_Creator Show", "key Escape", "frames 12");
        Assert.Equal("1", play.Get("Time.timeScale"));
        Assert.DoesNotContain("buttonBack", play.Run("show UI_Warnning"));
    }

    [Fact]
    public void RateIsRecordedAndAsksTheStore()
    {
        Play play = new Play();
        play.Run("scene game", "call UI_Rate_Creator Show");
        // ShowedRate is saved when the dialog opens, before any button is pressed.
        Assert.Equal("True", play.Get("GameDataSave.ShowedRate"));
        Assert.Contains("android: Rating", play.Run("click UI_Rate/buttonRate"));
        play.Run("frames 12");
        // After the rate click, and 12 frames later, a word hint points to the mission mark and
        // time runs again.
        Assert.Contains("Go to the mission mark", play.Run("show uiWordHints"));
        Assert.Equal("1", play.Get("Time.timeScale"));
    }

    [Fact]
    public void RateBackClosesWithoutAHintOutsideAFight()
    {
        Play play = new Play();
        // With the scene set to Bar and ForUI, back closes the dialog with no store call and no
        // hint.
        play.Run("scene game", "call GameSceneCtrl SetCurrentScene Bar ForUI", "call UI_Rate_Creator Show");
        Assert.DoesNotContain("Rating", play.Run("click UI_Rate/buttonBack", "frames 12"));
        Assert.DoesNotContain("Go to the mission mark", play.Run("show uiWordHints"));
        Assert.DoesNotContain("buttonRate", play.Run("show UI_Rate"));
    }

    [Fact]
    public void EscapeReachesOnlyTheTopWindow()
    {
        Play play = new Play();
        // Warning is opened over pause, so the first Escape closes only the warning and pause
        // keeps its back button on; a second Escape closes pause.
        play.Run("scene game", "call UI_Pause_Creator Show UIWindows.PlayingUI", "call UI_Warnning_Creator Show", "key Escape", "frames 12");
        Assert.DoesNotContain("buttonBack", play.Run("show UI_Warnning"));
        Assert.Contains("buttonBack (on)", play.Run("show UI_Pause"));
        play.Run("key Escape", "frames 12");
        Assert.Contains("False", play.Run("call UI_Pause_Creator IsShowing"));
    }

    [Fact]
    public void CreatorsAdoptOrCreateAndMayDestroy()
    {
        Play play = new Play();
        play.Run("scene game");
        // A warning already placed under its creator is taken as the instance instead of a second
        // one being made; only one child is found there.
        UnityEngine.GameObject made = Builder.Spawn(Prefabs.Window("UI_Warnning"), Host.Find("uiWarnningCreator")[0].transform);
        play.Run("call UI_Warnning_Creator Show");
        Assert.Same(made.GetComponent<UI_Warnning>(), UI_Warnning.instance);
        Assert.Single(Host.Find("uiWarnningCreator/UI_Warnning"));
        // With willDestroy set, closing pause removes its object from the tree and clears its
        // static instance.
        play.Run("set UI_Pause_Creator.creator.willDestroy true", "call UI_Pause_Creator Show null", "click UI_Pause/buttonBack");
        Assert.Empty(Host.Find("UI_Pause"));
        Assert.Null(UI_Pause.instance);
    }
}
