/*
 * Results screen for a finished round. On Show, UpdateState credits the winnings in the round's
 * currency, with gold raised by the player's GetMoreGold bonus. It then refreshes the money bar,
 * shows the stake and winnings, plays a win or lose sound, raises daily-mission and achievement
 * counters, reports to the mission controller, and sets the title and text by result. Because the
 * payout happens inside Show, every Show credits again, so it must run once per round. Leave hands
 * control to GameCtrl, while Retry hides the screen and sends a retry message. A static round
 * counter shows a small full-screen ad every fourth finish. On very weak phones, a free-reward
 * offer may appear after a second.
 */
using UnityEngine;
using System.Collections;

public class UI_TwentyOneGameOver : MonoBehaviour {

    /// <summary>
    /// Static, so the count is kept across rounds and screens. It is reset only once the ad
    /// coroutine finishes its wait.
    /// </summary>
    public static int TwentyOnFinishedTimesForAds = 0;

    public UI_AnimationCtrl uiAnimationCtrl;
    private UI_TwentyOnePlaying uiPlaying;

    private bool buttonEnable = true;
    public UIButton buttonLeave;
    public UIButton buttonRetry;

    public UILabel lBetNum;
    public UISprite sBetType;
    public UILabel lWinNum;
    public UISprite sWinType;

    public UISprite sTitle;
    public UILabel lDescribe;

    /// <summary>
    /// Shared by both coroutines as their start time.
    /// </summary>
    private float startTime;
    
	// Use this for initialization
	void Start ()
    {
        UIEventListener.Get(buttonLeave.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonRetry.gameObject).onClick = ButtonOnClicked;
	}

    public void Show(UI_TwentyOnePlaying _uiPlaying)
    {
        AdVedioCallBack.Instance.ShowDelayFullScreen("12");
        uiPlaying = _uiPlaying;
        gameObject.SetActiveRecursively(true);

        UpdateState();
        EnableButtons();
        uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale, null, AnimationOutFinished);
        // Pushed here and popped in Hide, so escape reaches this screen only while it is shown.
        UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);

        if (GameSystemSetting.IsVeryBadPhone())
        {
            // && binds tighter than ||. The check passes when server time is ready and the last
            // reward day differs from today's server day, or when fewer than 2 free rewards were
            // taken.
            if (MathfVec.ServeTimeReady() && GameDataSave.LastFreeRewardDay != MathfVec.GetServeDayTime() ||
                GameDataSave.FreeRewardTimes < 2)
            {
                StartCoroutine(WaitingToFreeReward());
            }
        }

        ++TwentyOnFinishedTimesForAds;
        // Example: on the fourth finish, with CanShowFullScreen true, the ad coroutine starts. If
        // CanShowFullScreen is false, the counter keeps growing and every later Show tries again.
        if (TwentyOnFinishedTimesForAds >= 4 && AndroidUnityInteract.CanShowFullScreen())
        {
            StartCoroutine(WaitingToShowAds());
        }
    }

    IEnumerator WaitingToFreeReward()
    {
        startTime = Time.realtimeSinceStartup;
        // Uses real time, so the wait runs even when the game's time scale is 0.
        while ((Time.realtimeSinceStartup - startTime) < 1.0f)
        {
            yield return null;
        }

        // Checked after the wait. By then the gold already includes this round's payout from
        // UpdateState.
        if (GameDataSave.Gold <= 100)
        {
            UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_FreeReward_Show);
        }
    }

    IEnumerator WaitingToShowAds()
    {
        startTime = Time.realtimeSinceStartup;
        while ((Time.realtimeSinceStartup - startTime) < 0.1f)
        {
            yield return null;
        }
        // Unity stops coroutines when their object is deactivated. If the screen is hidden within
        // 0.1 seconds, the counter is not reset and no ad is shown.
        TwentyOnFinishedTimesForAds = 0;
        AndroidUnityInteract.showFullScreenSmall();
    }

    public void KeyEscapeClicked()
    {
        // Escape does nothing on this screen except close the small ad.
        if (AndroidUnityInteract.isFullScreenSmallShowing())
        {
            AndroidUnityInteract.hideFullScreenSmall();
        }
    }

    public void Hide(bool enforce)
    {
        UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);
        // True deactivates the screen at once and skips the out-animation. The escape listener is
        // popped in both cases.
        if(enforce)
        {
            AnimationOutFinished();
        }
        else
        {
            uiAnimationCtrl.Hide(false);
        }
    }

    public void AnimationOutFinished()
    {
        gameObject.SetActiveRecursively(false);
    }

    public void EnableButtons()
    {
        buttonEnable = true;
        buttonLeave.isEnabled = true;
        buttonRetry.isEnabled = true;
    }

    public void DisableButtons()
    {
        buttonEnable = false;
        buttonLeave.isEnabled = false;
        buttonRetry.isEnabled = false;
    }

    private void ButtonOnClicked(GameObject button)
    {
        // Normal time scale is restored before either choice is handled.
        GameCtrl.SetTimeScale(1.0f);

        if (button == buttonLeave.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);

            GameCtrl.GetInstance().TwentyOneGameOverLeave();
        }
        else if (button == buttonRetry.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);

            Hide(false);

            MessageDispatcher.Instance.DispatchMsg(-1, GameCtrl.GetInstance().m_pCtrlPlayer.ID(), FSMMessageType.MyCtrl_TwentyOneRetry);
        }
    }

    private void UpdateState()
    {
        switch (UI_Manage.GetInstance().uiTwentyOneCreator.GetBetType())
        {
            case PriceType.Gold:
                {
                    if (GameCtrl.GetInstance() != null)
                    {
                        // The bonus applies to gold only. Example: with GetMoreGold at 0.2 and
                        // WinNumber at 500, 0.2*500 adds 100, making 600. WinNumber itself is
                        // overwritten, so the label and mission counts below use the raised
                        // number.
                        float extraMoneyPercent = GameCtrl.GetInstance().m_pCtrlPlayer.m_dMyCtrlPlayerData.m_dPropertyAdd.GetMoreGold;
                        if (extraMoneyPercent > float.Epsilon)
                        {
                            TwentyOneCtrl.WinNumber += (int)(extraMoneyPercent * TwentyOneCtrl.WinNumber);
                        }
                    }

                    GameDataSave.AddGold(TwentyOneCtrl.WinNumber);
                }
                break;

            case PriceType.Gem:
                {
                    GameDataSave.AddGem(TwentyOneCtrl.WinNumber);
                } break;
        }

        UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();

        switch (uiPlaying.GetBetType())
        {
            case PriceType.Gem:
                {
                    sBetType.spriteName = MyString.CommonGemName;
                    sWinType.spriteName = MyString.CommonGemName;
                } break;

            case PriceType.Gold:
                {
                    sBetType.spriteName = MyString.CommonGoldName;
                    sWinType.spriteName = MyString.CommonGoldName;
                } break;
        }

        lBetNum.text = TwentyOneCtrl.BetNumber.ToString();
        lWinNum.text = TwentyOneCtrl.WinNumber.ToString();

        // Winnings equal to the stake also play the win sound.
        if (TwentyOneCtrl.WinNumber >= TwentyOneCtrl.BetNumber)
        {
            AudioController.GetInstance().PlaySound(AudioName.win);
        }
        else
        {
            AudioController.GetInstance().PlaySound(AudioName.lose);
        }

        // daily mission
        ++DailyMissionLoader.GetDailyMissionRealtimeData().hasPlayBlackjack;
        UI_Manage.GetInstance().uiPlayingUICreator.CheckButtonMissionScale();

        // achievement
        ++AchievementLoader.GetAchievementRealtimeData().play_blackjack_num;

        // The blackjack achievement counts only a PlayerBlackJack result. Every round raises the
        // play counter above it.
        if (TwentyOneCtrl.GetTwentyOneVSresult() == TwentyOneVSresult.PlayerBlackJack)
        {
            ++AchievementLoader.GetAchievementRealtimeData().get_blackjack_num;
        }

        if (MissionCtrl.GetInstance() != null)
        {
            // Records this round's gold winnings and one finished round.
            if (uiPlaying.GetBetType() == PriceType.Gold)
            {
                MissionCtrl.GetInstance().m_dMissionSpecialData.AddWinGoldNumber(TwentyOneCtrl.WinNumber);
            }
            MissionCtrl.GetInstance().m_dMissionSpecialData.AddFinishRound(1, false);
        }

        // Sets the title sprite, the text and the analytics event for each outcome. The mission
        // win message goes out only for the three winning outcomes, and only while GameCtrl
        // exists.
        switch (TwentyOneCtrl.GetTwentyOneVSresult())
        {
            case TwentyOneVSresult.PlayerBlackJack:
            case TwentyOneVSresult.DealerBust:
            case TwentyOneVSresult.PlayerWin:
                {
                    if (GameCtrl.GetInstance() != null)
                    {
                        MessageDispatcher.Instance.DispatchMsg(-1,
                            GameCtrl.GetInstance().m_MissionEntity.ID(),
                            FSMMessageType.Mission_SmallGameWin,
                            MiniGameType.TwentyOne);
                    }

                    sTitle.spriteName = "UI_YouWin";
                    sTitle.MakePixelPerfect();
                    lDescribe.text = "Well played, cowboy, here's your prize!";
                    AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.blackjack_game_win);
                } break;

            case TwentyOneVSresult.DealerBlackJack_NoIns:
            case TwentyOneVSresult.PlayerBust:
            case TwentyOneVSresult.DealerWin:
                {
                    sTitle.spriteName = "UI_YouLose";
                    sTitle.MakePixelPerfect();
                    lDescribe.text = "It's just a little lose! Come try again!";
                    AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.blackjack_game_lose);
                } break;

            case TwentyOneVSresult.DealerBlackJack_BuyedIns:
                {
                    sTitle.spriteName = "UI_Insuranced";
                    sTitle.MakePixelPerfect();
                    lDescribe.text = "Phew! That's some bad luck, try again!";
                    AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.blackjack_game_insurance);
                } break;

            case TwentyOneVSresult.NoBodyWin:
                {
                    sTitle.spriteName = "UI_YouPush";
                    sTitle.MakePixelPerfect();
                    lDescribe.text = "Nobody wins, try again!";
                    AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.blackjack_game_push);
                } break;
        }
    }
}
