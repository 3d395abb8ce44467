/*
 * Tests for the VIP window, each driving a fresh Play harness through text commands and reading
 * back labels, fields and game state. The Vip helper seeds the static VIP points by reflection.
 * The tests then check level and progress text, the fill bar and the paused time scale. They also
 * check the daily gift flow: it needs server time, pays once per server day and is never offered
 * at level zero. Last, they check that Back and Escape close the window and restore time.
 */
using System.Reflection;
using Xunit;

public class VipTests
{
    // VIP points come only from purchases: test code alone raises them
    static Play Vip(int points)
    {
        Play play = new Play();
        // The field is static, so SetValue takes a null target; it is written after the Play is
        // built and before any scene command runs.
        typeof(VipDailyBonusLoader).GetField("vipPoints", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, points);
        return play;
    }

    [Fact]
    public void ShowsLevelProgressAndStopsTime()
    {
        Play play = new Play();
        // The harness must refuse each direct route to VIP points, the VIP purchase popup or a
        // gold bonus, so points can only be seeded through reflection.
        Assert.Contains("refused", play.Run("set VipDailyBonusLoader.vipPoints 6000"));
        Assert.Contains("refused", play.Run("scene game", "call UI_Shop_VipGet Show 5"));
        Assert.Contains("refused", play.Run("set GameCtrl.m_pCtrlPlayer.m_dMyCtrlPlayerData.m_dPropertyAdd.GetMoreGold 1"));
        string shown = play.Run("scene game", "call UI_VipWindow_Creator Show", "frames 12", "show UI_VipWindow");
        Assert.Contains("lCurLevel \"0\"", shown);
        Assert.Contains("lCurLevelDescribe \"No VIP privileges yet\"", shown);
        Assert.Contains("lNextLevel \"1\"", shown);
        Assert.Contains("lNextLevelDescribe \"Daily gift: 500 gold.", shown);
        Assert.Contains("lProgress \"0/100\"", shown);
        Assert.Equal("0", play.Get("UI_VipWindow.sProgress.fillAmount"));
        // Opening the window stores today's native day, and a time scale of 0 shows the game is
        // paused while it is open.
        Assert.Equal(MathfVec.GetNativeDayTime().ToString(), play.Get("GameDataSave.LastShowVipDayTime"));
        Assert.Equal("0", play.Get("Time.timeScale"));
    }

    [Theory]
    [InlineData(150, "1", "150/600", "0.25")]
    public void LevelAndProgressFollowThePoints(int points, string level, string progress, string fill)
    {
        Play play = Vip(points);
        string shown = play.Run("scene game", "call UI_VipWindow_Creator Show", "show UI_VipWindow");
        Assert.Contains("lCurLevel \"" + level + "\"", shown);
        Assert.Contains("lProgress \"" + progress + "\"", shown);
        Assert.Equal(fill, play.Get("UI_VipWindow.sProgress.fillAmount"));
    }

    [Fact]
    public void TopLevelShowsMaxAndAFullBar()
    {
        Play play = Vip(99999);
        string shown = play.Run("scene game", "call UI_VipWindow_Creator Show", "show UI_VipWindow");
        Assert.Contains("lCurLevel \"5\"", shown);
        Assert.Contains("lProgress \"MAX\"", shown);
        Assert.DoesNotContain("lNextLevel", shown);
        Assert.Equal("1", play.Get("UI_VipWindow.sProgress.fillAmount"));
        // At the top level the defence bonus reads 0.15.
        Assert.Equal("0.15", play.Get("GameCtrl.m_pCtrlPlayer.m_dMyCtrlPlayerData.m_dPropertyAdd.Defence"));
    }

    [Fact]
    public void GiftWithoutServerTimeAsksForItAndHints()
    {
        Play play = Vip(100);
        play.Run("scene game", "call UI_VipWindow_Creator Show");
        Assert.Contains("sBtGift [BT_giftBox2]", play.Run("show UI_VipWindow/btGift"));
        // With no server time known, a click only asks the Android side for it and shows the
        // network hint; no reward popup (lLevel) opens.
        Assert.Contains("android: ResetServeTime", play.Run("click UI_VipWindow/btGift"));
        Assert.Contains(MyString.NeedNetwork, play.Run("show uiWordHints"));
        Assert.DoesNotContain("lLevel", play.Run("show UI_VipWindow"));
    }

    [Fact]
    public void GiftIsPaidOnceADay()
    {
        Play play = Vip(600);
        // Server time is reset first so the gift can be judged against the server day; 600 points
        // is VIP 2.
        play.Run("scene game", "call AndroidUnityInteract ResetServeTime", "call UI_VipWindow_Creator Show");
        Assert.Contains("sBtGift [BT_giftBox1]", play.Run("show UI_VipWindow/btGift"));
        Assert.Equal("True", play.Get("UI_VipWindow.giftTweenRotation.enabled"));
        Assert.Contains("lLevel \"VIP 2\"", play.Run("click UI_VipWindow/btGift", "show uiShopVipGet"));
        // Collecting pays 2000 gold and 25 gems and records the server day, so reopening shows the
        // closed box and the position tween is off.
        play.Run("click uiShopVipGet/buttonGet", "frames 12");
        Assert.Equal("2000", play.Get("GameDataSave.Gold"));
        Assert.Equal("25", play.Get("GameDataSave.Gem"));
        Assert.Equal(MathfVec.GetServeDayTime().ToString(), play.Get("GameDataSave.VipRewardDay"));
        Assert.DoesNotContain("lLevel", play.Run("show UI_VipWindow"));
        play.Run("click UI_VipWindow/buttonBack", "frames 12", "call UI_VipWindow_Creator Show");
        Assert.Contains("sBtGift [BT_giftBox2]", play.Run("show UI_VipWindow/btGift"));
        Assert.Equal("False", play.Get("UI_VipWindow.giftTweenPosition.enabled"));
    }

    [Fact]
    public void NoGiftAtLevelZeroNorTwiceInADay()
    {
        Play play = Vip(0);
        play.Run("scene game", "call AndroidUnityInteract ResetServeTime", "call UI_VipWindow_Creator Show");
        Assert.Contains("sBtGift [BT_giftBox2]", play.Run("show UI_VipWindow/btGift"));
        // At level zero a click neither requests server time nor opens the popup.
        string clicked = play.Run("click UI_VipWindow/btGift", "show UI_VipWindow");
        Assert.DoesNotContain("ResetServeTime", clicked);
        Assert.DoesNotContain("lLevel", clicked);
        Play again = Vip(100);
        // A reward day equal to today's server day marks the gift as taken, even with points and
        // server time present.
        again.Run("scene game", "call AndroidUnityInteract ResetServeTime", "set GameDataSave.VipRewardDay " + MathfVec.GetServeDayTime(), "call UI_VipWindow_Creator Show");
        Assert.Contains("sBtGift [BT_giftBox2]", again.Run("show UI_VipWindow/btGift"));
    }

    [Fact]
    public void BackAndEscapeCloseAndBringTimeBack()
    {
        Play play = new Play();
        play.Run("scene game", "call UI_VipWindow_Creator Show", "click UI_VipWindow/buttonBack", "frames 12");
        Assert.Equal("1", play.Get("Time.timeScale"));
        Assert.DoesNotContain("buttonBack", play.Run("show UI_VipWindow"));
        play.Run("call UI_VipWindow_Creator Show", "key Escape", "frames 12");
        Assert.Equal("1", play.Get("Time.timeScale"));
        Assert.DoesNotContain("buttonBack", play.Run("show UI_VipWindow"));
    }
}
