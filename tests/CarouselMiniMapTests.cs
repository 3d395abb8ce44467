/*
 * Drives a Play host through text commands (scene, set, call, click, frames, show, get) and checks
 * the HUD's weapon carousel and the minimap's compass, icons and hint pool. Checks read the text
 * those commands return or the components the host finds. Slots and Ring read the five weaponList
 * slots sorted by world x, so the ring is read left to right whatever the slots' names are.
 * Carousel and Map both start from scene game, Hint builds a hint command, and Value reads one
 * result line.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CarouselMiniMapTests
{
    /// <summary>
    /// These are the sprite names Ring shows; the host's player log calls the same weapons
    /// Peacemaker, Winchester and Bowie.
    /// </summary>
    const string P = "Gun_Peacemaker", L = "Gun_Winchester", K = "Knife_Bowie";

    /// <summary>The slots from left to right.</summary>
    static UI_PlayingUI_WeaponItem[] Slots()
    {
        // Only the first match for each name is taken; sorting by position.x rather than by the
        // digit in the name gives the on-screen order, which changes as the slots move round the
        // ring.
        return Enumerable.Range(0, 5)
            .Select(i => Host.Find("weaponList" + i)[0].GetComponent<UI_PlayingUI_WeaponItem>())
            .OrderBy(item => item.transform.position.x).ToArray();
    }

    /// <summary>The slots' weapons from left to right ("-" for an empty slot).</summary>
    static string Ring()
    {
        // An ID below zero marks an empty slot, as long_gun_ID -1 gives in
        // EmptySlotsAreSkippedInTheScrollDirection.
        return string.Join(" ", Slots().Select(item => item.ID < 0 ? "-" : item.uiSprite.spriteName));
    }

    /// <summary>
    /// Takes the line after the first of a command's output, where these tests read get values and
    /// call results.
    /// </summary>
    static string Value(Play play, string command) { return play.Run(command).Split('\n')[1]; }

    static Play Carousel(params string[] setup)
    {
        Play play = new Play();
        play.Run("scene game");
        // the HUD starts the carousel; new weapons start it again
        if (setup.Length > 0) play.Run(setup.Append("call UI_PlayingUI_WeaponList InitItems").ToArray());
        return play;
    }

    [Fact]
    public void InitItemsCentresTheWeaponInUseAndFadesTheOthers()
    {
        // gun_kind_ID 3 centres L, so the ring reads K P L K P, the two neighbours at 0.65 and the
        // outer two at 0.3; a Split count is occurrences plus one, hence the minus one, and 30
        // quiet frames show that centring alone changes no weapon.
        Play play = Carousel("set MyPlayerLoader.realtimeData.gun_kind_ID 3");
        Assert.Equal(string.Join(" ", K, P, L, K, P), Ring());
        string shown = play.Run("show uiWeaponList");
        Assert.Contains("[" + L + "] (on)\n", shown);
        Assert.Equal(2, shown.Split("alpha 0.65 scale 0.65").Length - 1);
        Assert.Equal(2, shown.Split("alpha 0.3 scale 0.3").Length - 1);
        Assert.DoesNotContain("player: weapon", play.Run("frames 30"));
    }

    [Fact]
    public void ArrowsCentreTheNextWeaponAndThePlayerTakesItHalfASecondLater()
    {
        Play play = Carousel();
        // One right step centres L; the change is not logged in the first 5 frames but is within
        // the next 25, and gun_kind_ID 3 is the value that centred L in the test above.
        play.Run("call UI_PlayingUI_WeaponList ButtonRightClicked");
        Assert.DoesNotContain("player: weapon", play.Run("frames 5"));
        Assert.Contains("player: weapon Winchester", play.Run("frames 25"));
        Assert.Equal("3", play.Get("MyPlayerLoader.realtimeData.gun_kind_ID"));
        play.Run("call UI_PlayingUI_WeaponList ButtonRightClicked");
        // Bowie is the knife, so isUsingGun turns False, and stepping back to Winchester turns it
        // True again.
        Assert.Contains("player: weapon Bowie", play.Run("frames 30"));
        Assert.Equal("False", play.Get("MyPlayerLoader.realtimeData.isUsingGun"));
        play.Run("call UI_PlayingUI_WeaponList ButtonLeftClicked");
        Assert.Contains("player: weapon Winchester", play.Run("frames 30"));
        Assert.Equal("True", play.Get("MyPlayerLoader.realtimeData.isUsingGun"));
    }

    [Fact]
    public void WrapKeepsTheRingInOrderBothWays()
    {
        Play play = Carousel();
        string[] w = { P, L, K };
        // the centre goes 7 steps right, then 14 left, to real index -7
        for (int step = 1, c = 1; step <= 21; step++, c += step <= 7 ? 1 : -1)
        {
            // The increment runs step++ before adding to c, so c reaches 7 after step 7 and then
            // falls by one a step, to -7 after step 21.
            play.Run(step <= 7 ? "call UI_PlayingUI_WeaponList ButtonRightClicked" : "call UI_PlayingUI_WeaponList ButtonLeftClicked");
            // (i % 3 + 3) % 3 keeps negative indexes inside w: at c = -7 the range -9 to -5 gives
            // 0, 1, 2, 0, 1, so the ring must read P L K P L.
            Assert.Equal(string.Join(" ", Enumerable.Range(c - 2, 5).Select(i => w[(i % 3 + 3) % 3])), Ring());
        }
    }

    [Fact]
    public void EmptySlotsAreSkippedInTheScrollDirection()
    {
        // Without a long gun the slot that would hold L is empty, giving - K P - K around the
        // pistol.
        Play play = Carousel("set MyPlayerLoader.realtimeData.long_gun_ID -1");
        Assert.Equal(string.Join(" ", "-", K, P, "-", K), Ring());
        // a drag stopping on the empty slot right of the centre goes on to the right
        string empty = Slots()[3].name;
        // The name is read once and keeps naming the same slot object after it moves, which is why
        // the second CenterOn finds it left of the centre.
        play.Run("call UICenterOnChild CenterOn " + empty);
        Assert.Contains("player: weapon Bowie", play.Run("frames 55"));
        // The knife is now centred, with the empty slot between P and K.
        Assert.Equal(string.Join(" ", P, "-", K, P, "-"), Ring());
        // now it is left of the centre: on to the left
        play.Run("call UICenterOnChild CenterOn " + empty);
        Assert.Contains("player: weapon Peacemaker", play.Run("frames 55"));
        Assert.Equal(string.Join(" ", "-", K, P, "-", K), Ring());
        // the arrows step over it
        play.Run("call UI_PlayingUI_WeaponList ButtonRightClicked");
        // Right from the pistol lands on the knife, stepping over the empty slot, and the ring is
        // checked with no frames run.
        Assert.Equal(string.Join(" ", P, "-", K, P, "-"), Ring());
        play.Run("call UI_PlayingUI_WeaponList ButtonLeftClicked");
        Assert.Equal(string.Join(" ", "-", K, P, "-", K), Ring());
    }

    [Fact]
    public void TheHudStartsTheCarouselAndItsButtonsTurnItOffAndOn()
    {
        Play play = Carousel();
        // With no setup the pistol is centred, so Slots()[1] is the knife just left of it.
        Assert.Equal(string.Join(" ", L, K, P, L, K), Ring());
        string slot = Slots()[1].name;
        play.Run("call UI_PlayingUI_Creator DisableButtons");
        // With the buttons off the click is dropped and the scroll view is disabled as well.
        Assert.Contains("dropped: " + slot + " is not enabled", play.Run("click " + slot));
        Assert.Equal("False", play.Get("UIScrollView.enabled"));
        play.Run("call UI_PlayingUI_Creator EnableButtons");
        Assert.Equal("True", play.Get("UIScrollView.enabled"));
        play.Run("click " + slot);
        // Once enabled, the same click centres that slot and the knife is taken within 30 frames.
        Assert.Equal(slot, play.Get("UICenterOnChild.centeredObject"));
        Assert.Contains("player: weapon Bowie", play.Run("frames 30"));
    }

    [Fact]
    public void GoingRoundAfterNewWeaponsEndsWhereItBegan()
    {
        Play play = Carousel("set MyPlayerLoader.realtimeData.pistol_ID 1", "set MyPlayerLoader.realtimeData.gun_kind_ID 1",
            "set MyPlayerLoader.realtimeData.long_gun_ID 4");
        // The click on the slot right of the centre, 30 frames and a second InitItems set the ring
        // up before the loop.
        play.Run("click " + Slots()[3].name, "frames 30", "call UI_PlayingUI_WeaponList InitItems");
        string log = "";
        for (int i = 0; i < 3; i++) log += play.Run("call UI_PlayingUI_WeaponList ButtonRightClicked", "frames 30");
        // Substring(15) cuts the 15 characters of "player: weapon "; three right steps log one
        // change each and visit all three weapons in turn.
        Assert.Equal("Bowie Schofield Sharps", string.Join(" ", log.Split('\n').Where(l => l.StartsWith("player: weapon ")).Select(l => l.Substring(15))));
    }

    [Fact]
    public void MapShowsTheTextureAndTurnsCompassAndPlayerIcon()
    {
        Play play = new Play();
        play.Run("scene game", "set GameCtrl.transform.localEulerAngles 0 90 0", "set MissionCtrl.transform.localEulerAngles 0 30 0",
            "call UI_MiniMap_MapCtrl Show MiniMapUIParam mapTexture GameCtrl true");
        Assert.Equal("mapTexture", play.Get("UI_MiniMap_MapCtrl.uiTexture.mainTexture"));
        // 270 is -90 wrapped into 0 to 360, the reverse of GameCtrl's yaw of 90.
        Assert.Equal("(0.0, 270.0, 0.0)", play.Get("UI_MiniMap_MapCtrl.GuidSourceTrans.eulerAngles"));
        Assert.Equal("(0.0, 0.0, 0.0)", play.Get("UI_MiniMap_MapCtrl.PlayerIcon.localEulerAngles"));
        play.Run("call UI_MiniMap_MapCtrl SetPlayerInfo MissionCtrl 0 10 0");
        // 320 is -40 wrapped the same way; 40 is MissionCtrl's yaw of 30 plus the 10 given as the
        // second number.
        Assert.Equal("(0.0, 0.0, 320.0)", play.Get("UI_MiniMap_MapCtrl.PlayerIcon.localEulerAngles"));
    }

    static Play Map(params string[] commands)
    {
        Play play = new Play();
        play.Run("scene game");
        play.Run(commands);
        return play;
    }

    static string Hint(string type, string target, int id)
    {
        return "call UI_MiniMap_IconCtrl GenerateMiniMapHints MiniMapHintsParam " + type + " " + target + " " + id;
    }

    /// <summary>
    /// Used asks GetIconList for the hints in use, Unused reads the pool field; both print the
    /// hints' names in brackets.
    /// </summary>
    const string Used = "call UI_MiniMap_IconCtrl GetIconList", Unused = "get UI_MiniMap_IconCtrl.unusedHints";

    [Fact]
    public void HintsSitAroundThePlayerOnTheMapsPlaneUpToItsEdge()
    {
        Play play = Map("set AudioController.transform.position 18 3 24", Hint("EnemyPos", "AudioController", -1));
        // Until SetPlayerInfo names a player the icon stays at the map origin.
        Assert.Equal("(0.0, 0.0, 0.0)", play.Get("UI_MiniMap_Icon.transform.localPosition"));
        play.Run("call UI_MiniMap_MapCtrl SetPlayerInfo GameCtrl 0 0 0");
        // With the player at the origin, world x and z become map x and y and the height of 3 is
        // dropped.
        Assert.Equal("(18.0, 24.0, 0.0)", play.Get("UI_MiniMap_Icon.transform.localPosition"));
        play.Run("set AudioController.transform.position -90 0 120");
        // At (-90, 0, 120) the target is 150 away, so it is pulled in to the edge at 50: (-90,
        // 120) * 50 / 150 = (-30, 40).
        Assert.Equal("(-30.0, 40.0, 0.0)", play.Get("UI_MiniMap_Icon.transform.localPosition"));
        play.Run("set GameCtrl.transform.position -72 0 96");
        // With the player at (-72, 0, 96) the offset is (-18, 24), 30 long and inside the edge, so
        // it is not scaled.
        Assert.Equal("(-18.0, 24.0, 0.0)", play.Get("UI_MiniMap_Icon.transform.localPosition"));
        Assert.Contains("EnemyPosHints(Clone)", play.Run("show UI_MiniMap_IconCtrl"));
    }

    [Fact]
    public void ThePoolHandsBackAHintOfTheSameTypeOnly()
    {
        Play play = Map(Hint("EnemyPos", "AudioController", -1), "call UI_MiniMap_IconCtrl DestroyHint EnemyPos AudioController");
        // Destroying the only hint puts it in the pool; its component is kept to check that the
        // same one comes back.
        UI_MiniMap_Icon pooled = Host.Find("EnemyPosHints(Clone)")[0].GetComponent<UI_MiniMap_Icon>();
        Assert.DoesNotContain("EnemyPosHints", play.Run("show UI_MiniMap_IconCtrl"));
        play.Run(Hint("QuickDraw", "GameCtrl", 1));
        // A QuickDraw hint does not take the pooled EnemyPos one, which stays unused.
        Assert.Equal("[EnemyPosHints(Clone)]", Value(play, Unused));
        play.Run(Hint("EnemyPos", "GameCtrl", 2));
        Assert.Equal("[]", Value(play, Unused));
        Assert.Equal("[QuickDrawHints(Clone), EnemyPosHints(Clone)]", Value(play, Used));
        // Single proves no second EnemyPos hint was made: the pooled one is reused with the new
        // target and id.
        Assert.Same(pooled, Host.Find("EnemyPosHints(Clone)").Single().GetComponent<UI_MiniMap_Icon>());
        Assert.Same(Host.Find("GameCtrl")[0].transform, pooled.followTarget);
        Assert.Equal(2, pooled.ID);
    }

    [Fact]
    public void DestroyHintByTargetTakesOneOrAllOfThatTypeAndTarget()
    {
        Play play = Map(Hint("EnemyPos", "GameCtrl", 1), Hint("EnemyPos", "AudioController", 2), Hint("EnemyPos", "GameCtrl", 3),
            Hint("DropItem", "GameCtrl", 4), "call UI_MiniMap_IconCtrl DestroyHint EnemyPos GameCtrl");
        // Without the flag only one of the two GameCtrl EnemyPos hints (ids 1 and 3) goes; the
        // AudioController and DropItem ones stay.
        Assert.Equal("[EnemyPosHints(Clone), EnemyPosHints(Clone), DropItemPosHints(Clone)]", Value(play, Used));
        play.Run(Hint("EnemyPos", "GameCtrl", 5), "call UI_MiniMap_IconCtrl DestroyHint EnemyPos GameCtrl true");
        Assert.Equal("[EnemyPosHints(Clone), DropItemPosHints(Clone)]", Value(play, Used));
        // Hint 5 took the pooled hint from the first removal, and the flag true then took both
        // GameCtrl EnemyPos hints, so two end up in the pool.
        Assert.Equal("[EnemyPosHints(Clone), EnemyPosHints(Clone)]", Value(play, Unused));
    }

    [Fact]
    public void HintsByIdAndMissionHints()
    {
        Play play = Map(Hint("MissionBranchPos", "GameCtrl", 7), Hint("MissionBranchPos", "AudioController", 7), Hint("Dart", "GameCtrl", 7),
            Hint("Dart", "AudioController", 7));
        Assert.Equal("True", Value(play, "call UI_MiniMap_IconCtrl ContainMissionHint MissionBranchPos 7"));
        Assert.Equal("False", Value(play, "call UI_MiniMap_IconCtrl ContainMissionHint MissionMainPos 7"));
        // A Dart hint with id 7 exists, yet ContainMissionHint gives False for Dart.
        Assert.Equal("False", Value(play, "call UI_MiniMap_IconCtrl ContainMissionHint Dart 7"));
        play.Run("call UI_MiniMap_IconCtrl DestroyMissionHint Dart 7", "call UI_MiniMap_IconCtrl DestroyHint Dart 7");
        // Between them these two calls take just one of the two Dart hints; both branch hints
        // stay.
        Assert.Equal("[MissionBranchPosHints(Clone), MissionBranchPosHints(Clone), DartHints(Clone)]", Value(play, Used));
        play.Run("call UI_MiniMap_IconCtrl DestroyMissionHint MissionBranchPos 7");
        // Both branch hints with id 7 go, though they follow different targets.
        Assert.Equal("[DartHints(Clone)]", Value(play, Used));
        Assert.Equal("False", Value(play, "call UI_MiniMap_IconCtrl ContainMissionHint MissionBranchPos 7"));
    }

    [Fact]
    public void HidingShowingAndClearingTheHints()
    {
        Play play = Map("set GameDataSave.HasPlayedTutorial true", Hint("ArrivePos", "GameCtrl", 1), Hint("TwentyOne", "GameCtrl", 2),
            Hint("TwentyOne", "GameCtrl", 3), "call UI_MiniMap_IconCtrl SetHintsActive TwentyOne GameCtrl false");
        // Of the two TwentyOne hints on GameCtrl, only one is still listed after SetHintsActive
        // false.
        Assert.Equal(1, play.Run("show UI_MiniMap_IconCtrl").Split("TwentyOneHints").Length - 1);
        play.Run("call UI_MiniMap_IconCtrl Hide");
        Assert.DoesNotContain("Hints(Clone)", play.Run("show UI_MiniMap_IconCtrl"));
        play.Run("call UI_MiniMap_IconCtrl Show MiniMapUIParam map GameCtrl true");
        string shown = play.Run("show UI_MiniMap_IconCtrl");
        Assert.Contains("ArrivePosHints(Clone)", shown);
        // Show with true also brings back the hint hidden by SetHintsActive, and the pool's parent
        // object is not listed.
        Assert.Equal(2, shown.Split("TwentyOneHints").Length - 1);
        Assert.DoesNotContain("PrefabParents", shown);
        play.Run("call UI_MiniMap_IconCtrl DestroyAllHints");
        Assert.Equal("[]", Value(play, Used));
        // Every used hint moves to the pool, in the order they were used.
        Assert.Equal("[ArrivePosHints(Clone), TwentyOneHints(Clone), TwentyOneHints(Clone)]", Value(play, Unused));
        play.Run(Hint("ArrivePos", "GameCtrl", 4), "call UI_MiniMap_IconCtrl Show MiniMapUIParam map GameCtrl false");
        // With false, Show lists no hints, not even the ArrivePos one made just before.
        Assert.Equal("", play.Run("show UI_MiniMap_IconCtrl").Split('\n')[1]);
    }

    [Fact]
    public void TheMainMissionHintStaysHiddenUntilTheTutorialIsPlayed()
    {
        Play play = Map(Hint("MissionMainPos", "null", 1), Hint("RideHorse", "GameCtrl", 2), "call UI_MiniMap_IconCtrl Show MiniMapUIParam map GameCtrl true");
        string shown = play.Run("show UI_MiniMap_IconCtrl");
        // Before the tutorial the main mission hint, here with no target, stays hidden while the
        // RideHorse hint is shown.
        Assert.DoesNotContain("MissionMainPosHints", shown);
        Assert.Contains("RideHorseHints(Clone)", shown);
        play.Run(Hint("MissionMainPos", "GameCtrl", 3));
        // Giving it a target does not change that.
        Assert.DoesNotContain("MissionMainPosHints", play.Run("show UI_MiniMap_IconCtrl"));
        play.Run("set GameDataSave.HasPlayedTutorial true", "call UI_MiniMap_IconCtrl Show MiniMapUIParam map GameCtrl true");
        Assert.Contains("MissionMainPosHints(Clone)", play.Run("show UI_MiniMap_IconCtrl"));
    }
}
