/*
 * Routes messages aimed at the player, mostly the steps of a blackjack hand, to TwentyOneCtrl for
 * game logic and to the twenty-one UI creator for window states. A hand runs deal, then the
 * optional insurance choice, then the player's turn of hit, stand or double, and ends in
 * TwentyOneHandOver, which settles and shows the result. Retry goes back to the bet window. Each
 * handled message returns true, and any other message returns false.
 */
using UnityEngine;

/// <summary>
/// VIP 等带来的属性加成。
/// </summary>
public class PropertyAdd
{
    public float FreeContinueTimes;   // 每天免费复活次数
    public float GetMoreGold;         // 多得金币的比例
    public float Defence;             // 防御加成
}

public class MyCtrlPlayerData
{
    public PropertyAdd m_dPropertyAdd = new PropertyAdd();
}

/// <summary>
/// 玩家控制的角色实体，处理给玩家的消息。
/// </summary>
public class MyCtrlPlayer : BaseGameEntity
{
    public MyCtrlPlayerData m_dMyCtrlPlayerData = new MyCtrlPlayerData();

    public override bool HandleMessage(FSMMessageType msgType, object extraInfo)
    {
        switch (msgType)
        {
            // Only logs the current blood value and changes no state here.
            case FSMMessageType.MyCtrl_RecoverSuccess:
                // 复活：回到可控制状态
                Debug.Log("player: recovered, blood " + MyPlayerLoader.GetMyPlayerRealtimeData().current_blood);
                return true;
            case FSMMessageType.MyCtrl_TwentyOneFinishBet:
                // 21 点下好注：发牌，庄家明牌是 A 时先问保险
                TwentyOneCtrl.Deal();
                TwentyOneUI().SetWindowState(TwentyOneWindowState.HideBetShowScore);
                // With an ace showing, the blackjack check waits for the insurance answer, because
                // both insurance messages go on to TwentyOnePlayerTurn.
                if (TwentyOneCtrl.DealerShowsAce())
                {
                    TwentyOneUI().SetWindowState(TwentyOneWindowState.ShowInsurance);
                }
                else
                {
                    TwentyOnePlayerTurn();
                }
                return true;
            case FSMMessageType.MyCtrl_TwentyOneInsuranceYes:
                TwentyOneCtrl.BuyInsurance();
                TwentyOneUI().SetWindowState(TwentyOneWindowState.HideInsurance);
                TwentyOnePlayerTurn();
                return true;
            case FSMMessageType.MyCtrl_TwentyOneInsuranceNo:
                TwentyOneUI().SetWindowState(TwentyOneWindowState.HideInsurance);
                TwentyOnePlayerTurn();
                return true;
            case FSMMessageType.MyCtrl_TwentyOneHit:
                TwentyOneCtrl.PlayerHit();
                TwentyOneUI().UpdateScore(false);
                // Best points already count an ace as 1 when 11 would bust, so over 21 is a real
                // bust. The hand then settles at once and the dealer never draws.
                if (TwentyOneCtrl.GetPlayerBestPoints() > 21)
                {
                    TwentyOneUI().SetWindowState(TwentyOneWindowState.HideHSD);
                    TwentyOneUI().ShowBust();
                    TwentyOneHandOver();
                }
                else
                {
                    // 21 点了只能停牌
                    TwentyOneUI().SetWindowState(TwentyOneCtrl.GetPlayerBestPoints() == 21 ? TwentyOneWindowState.ShowS : TwentyOneWindowState.ShowHS);
                }
                return true;
            case FSMMessageType.MyCtrl_TwentyOneStand:
                TwentyOneUI().SetWindowState(TwentyOneWindowState.HideHSD);
                // The dealer finishes drawing first, so Settle compares the final hands.
                TwentyOneCtrl.DealerPlay();
                TwentyOneHandOver();
                return true;
            case FSMMessageType.MyCtrl_TwentyOneDouble:
                // 赌注界面已经翻倍了：只再要一张，然后停牌
                TwentyOneCtrl.PlayerHit();
                TwentyOneUI().SetWindowState(TwentyOneWindowState.HideHSD);
                // A busted double skips the dealer's draws, just as a busted hit does.
                if (TwentyOneCtrl.GetPlayerBestPoints() > 21)
                {
                    TwentyOneUI().ShowBust();
                }
                else
                {
                    TwentyOneCtrl.DealerPlay();
                }
                TwentyOneHandOver();
                return true;
            case FSMMessageType.MyCtrl_TwentyOneRetry:
                // Needs UI_TwentyOne.instance to exist, because it passes on the caller stored in
                // that window's parameters.
                TwentyOneUI().SetCurrentWindow(TwentyOneWindows.Playing_Bet, UI_TwentyOne.instance.uiPara.whichCallMe);
                return true;
        }
        return false;
    }

    private UI_TwentyOne_Creator TwentyOneUI()
    {
        return UI_Manage.GetInstance().uiTwentyOneCreator;
    }

    // 轮到玩家：谁拿到黑杰克（庄家会偷看暗牌）这一手就结束，否则让玩家停牌、要牌或加倍
    private void TwentyOnePlayerTurn()
    {
        // Either blackjack ends the hand at once. Settle then chooses between a push, a dealer
        // blackjack and a player blackjack.
        if (TwentyOneCtrl.PlayerHasBlackjack() || TwentyOneCtrl.DealerHasBlackjack())
        {
            TwentyOneUI().ShowBlackjack();
            TwentyOneHandOver();
        }
        else
        {
            TwentyOneUI().SetWindowState(TwentyOneWindowState.ShowHSD);
        }
    }

    // 一手结束：结算，亮出最后的点数，出结算界面
    private void TwentyOneHandOver()
    {
        // Settling first turns the hole card and fixes WinNumber before the final score is shown.
        TwentyOneCtrl.Settle();
        TwentyOneUI().UpdateScore(true);
        TwentyOneUI().SetWindowState(TwentyOneWindowState.ShowGameOver);
    }
}
