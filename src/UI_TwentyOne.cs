using UnityEngine;

// 窗口类型
public enum TwentyOneWindows
{
    Ready2Enter = 0,
    Playing_Bet,
}

// 牌桌上各部分的显示状态
public enum TwentyOneWindowState
{
    HideBetShowScore,
    ShowHSD,
    ShowHS,
    ShowS,
    ShowInsurance,
    HideHSD,
    HideInsurance,
    ShowGameOver,
}

// 界面切换参数
public class UIToPara
{
    public TwentyOneWindows showWhich;
    /// <summary>
    /// The enter screen's back button reads it to give PlayingUI its bar and buttons back.
    /// </summary>
    public UIWindows whichCallMe;
    public UIToPara()
    { }
    public UIToPara(TwentyOneWindows _windows, UIWindows _whichCall)
    {
        showWhich = _windows;
        whichCallMe = _whichCall;
    }
}

/// <summary>
/// Root of the twenty-one UI: the enter screen and the table (bet, cards' scores, actions,
/// insurance, results). Only the screen named by uiPara.showWhich is meant to be active.
/// </summary>
public class UI_TwentyOne : MonoInstance<UI_TwentyOne>, UIBase
{
    public UI_TwentyOneEnter uiEnter;
    public UI_TwentyOnePlaying uiPlaying;

    public UI_WordsHintAlpha uiBlackjack;     // "Blackjack"
    public UI_WordsHintAlpha uiBust;          // "Bust"

    [HideInInspector]
    public UIToPara uiPara = new UIToPara();

    private bool hasSetScale = false;

    public void Show(object param)
    {
        if (!hasSetScale)
        {
            transform.localScale = Vector3.one;
            hasSetScale = true;
        }

        // 时间暂停，牌桌打开时再恢复
        GameCtrl.SetTimeScale(0);

        // param must be a UIToPara, or the cast throws.
        uiPara = (UIToPara)param;
        gameObject.SetActiveRecursively(false);
        gameObject.active = true;

        SetCurrentWindow(uiPara.showWhich, uiPara.whichCallMe);

        // Paired with the pop in Hide.
        UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);
    }

    public void SetCurrentWindow(TwentyOneWindows window, UIWindows whichCallMe)
    {
        uiPara.showWhich = window;
        uiPara.whichCallMe = whichCallMe;

        // Only the root stays active; the screen chosen below shows itself, and the word hints
        // of an earlier hand go away.
        gameObject.SetActiveRecursively(false);
        gameObject.active = true;

        switch (uiPara.showWhich)
        {
            case TwentyOneWindows.Ready2Enter:
                UI_Manage.GetInstance().uiCommon.Show(UICommonType.Coin_Gem, CommonButtonClicked);
                uiEnter.Show(this);
                break;
            case TwentyOneWindows.Playing_Bet:
                // The table shows the coin/gem bar itself.
                uiPlaying.Show(this, window);
                break;
        }
    }

    public void Hide(object param)
    {
        GameCtrl.SetTimeScale(1);
        UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);

        switch (uiPara.showWhich)
        {
            case TwentyOneWindows.Ready2Enter:
                if (uiEnter.gameObject.active)
                {
                    uiEnter.Hide(null);
                }
                else
                {
                    gameObject.SetActiveRecursively(false);
                }
                break;
            case TwentyOneWindows.Playing_Bet:
                // The give-up dialog and the results hold escape listeners of their own.
                if (uiPlaying.uiGiveUp.gameObject.active)
                {
                    uiPlaying.uiGiveUp.Hide(true);
                }
                if (uiPlaying.uiCalculate.gameObject.active)
                {
                    uiPlaying.uiCalculate.Hide(true);
                }
                gameObject.SetActiveRecursively(false);
                break;
        }
    }

    public void EnableButtons()
    {
        uiEnter.EnableButtons();
        uiPlaying.EnableButtons();
    }

    public void DisableButtons()
    {
        uiEnter.DisableButtons();
        uiPlaying.DisableButtons();
    }

    public void KeyEscapeClicked()
    {
        if (gameObject.active)
        {
            switch (uiPara.showWhich)
            {
                case TwentyOneWindows.Ready2Enter:
                    uiEnter.KeyEscapeClicked();
                    break;
                case TwentyOneWindows.Playing_Bet:
                    uiPlaying.KeyEscapeClicked();
                    break;
            }
        }
    }

    // 金币按钮点击回调函数
    public void CommonButtonClicked(UICommonButtons button)
    {
        switch (button)
        {
            case UICommonButtons.GemAdd:
                UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show,
                                                        new StoreParam(PriceType.Gem, UIWindows.TwentyOneUI));
                break;
            case UICommonButtons.GoldAdd:
                UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show,
                                                        new StoreParam(PriceType.Gold, UIWindows.TwentyOneUI));
                break;
        }
    }

    public void UpdateScore(bool Finish)
    {
        uiPlaying.UpdateScore(Finish);
    }

    public void SetWindowState(TwentyOneWindowState state)
    {
        uiPlaying.SetWindowState(state);
    }

    // 投注的货币，在下注界面选的
    public PriceType GetBetType()
    {
        return uiPlaying.GetBetType();
    }

    public void ShowBlackjack()
    {
        uiBlackjack.PlayAppearAni("Blackjack", 1.0f);
    }

    public void ShowBust()
    {
        uiBust.PlayAppearAni("Bust", 1.0f);
    }
}
