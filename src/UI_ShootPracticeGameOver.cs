/*
 * Implements the result panel of the shooting practice. Show runs these steps in order: it pays
 * out the winnings, fills the bet, win and score labels and plays a win or lose sound, re-enables
 * the buttons, and records mission, achievement and daily counters. It may then start a
 * full-screen ad after a short real-time wait. Leave exits the mini-game, while Retry animates
 * this panel out and sends the parent back to bet entry. The stake type comes from the parent's
 * entry panel; amounts and rounds come from static ShootPracticeCtrl fields, which UpdateState
 * also writes.
 */
using UnityEngine;
using System.Collections;

public class UI_ShootPracticeGameOver : MonoBehaviour
{
    public UI_AnimationCtrl uiAnimationCtrl;
    private UI_ShootPractice uiShootPractice;

    public UIButton buttonLeave;
    public UIButton buttonRetry;

    // bet number
    public UILabel lBetNum;
    // bet type
    public UISprite sBetType;

    // win number
    public UILabel lWinNum;
    // win type
    public UISprite sWinType;

    public UILabel lScore;

    private bool buttonEnable = true;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(buttonLeave.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonRetry.gameObject).onClick = ButtonOnClicked;
    }

    void Update()
    {
        // Checked before the buttonEnable test, so Escape still closes a showing small full-screen
        // ad while the buttons are locked.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (AndroidUnityInteract.isFullScreenSmallShowing())
            {
                AndroidUnityInteract.hideFullScreenSmall();
            }
        }
        if (!buttonEnable)
            return;
    }

    public void Show(UI_ShootPractice _uiSP, UIWindows whichCallMe)
    {
        AdVedioCallBack.Instance.ShowDelayFullScreen("12");
        // The time scale stays 0 while this panel is up; Leave and Retry both set it back to 1.
        GameCtrl.SetTimeScale(0);
        uiShootPractice = _uiSP;

        gameObject.SetActiveRecursively(true);

        // UpdateState must come before CheckMission: it adds any gold bonus into
        // ShootPracticeCtrl.winNumber, and CheckMission then reports that boosted value.
        UpdateState();
        EnableButtons();
        CheckMission();

        // The counter is shared with UI_DartGameOver, and with a threshold of 1 every finished
        // game qualifies, so only CanShowFullScreen decides whether the ad coroutine starts.
        UI_DartGameOver.MiniGameFinishedTimesForAds++;
        if (UI_DartGameOver.MiniGameFinishedTimesForAds >= 1 && AndroidUnityInteract.CanShowFullScreen())
        {
            StartCoroutine(WaitingToShowAds());
        }
    }
    
    /// <summary>
    /// true deactivates the panel at once; false only asks uiAnimationCtrl to play its exit.
    /// </summary>
    public void Hide(bool enforce)
    {
        if (enforce)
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

    IEnumerator WaitingToShowAds()
    {
        // Real time is measured because Show has just called GameCtrl.SetTimeScale(0), and
        // realtimeSinceStartup does not depend on the time scale.
        float startTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - startTime < 0.1f)
        {
            yield return null;
        }
        // The shared counter is reset only when the ad is actually requested.
        UI_DartGameOver.MiniGameFinishedTimesForAds = 0;
        AndroidUnityInteract.showFullScreenSmall();
    }

    /// <summary>
    /// Escape routed here by the parent does nothing, so the result panel can only be left with its
    /// own buttons.
    /// </summary>
    public void KeyEscapeClicked()
    {
    }

    void ButtonOnClicked(GameObject button)
    {
        if (button == buttonLeave.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal,
                                                        1.0f);
            GameCtrl.SetTimeScale(1);
            GameCtrl.GetInstance().SpGameOverLeave();
        }
        else if (button == buttonRetry.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal,
                                                        1.0f);
            Hide(false);
            GameCtrl.SetTimeScale(1);
            // SetCurrentWindow deactivates all panels and shows bet entry with ShootPracticeUI
            // recorded as the caller, so a later Back from entry no longer restores PlayingUI's
            // buttons.
            uiShootPractice.SetCurrentWindow(ShootPracticeWindows.Ready2Enter,
                                                UIWindows.ShootPracticeUI);
        }
    }

    void CheckMission()
    {
        // check daily mission
        DailyMissionLoader.GetDailyMissionRealtimeData().hasPlayShootPractice++;

        UI_Manage.GetInstance().uiPlayingUICreator.CheckButtonMissionScale();

        // check achievement
        AchievementLoader.GetAchievementRealtimeData().play_shoot_num++;
        // The comparison is strict: round 11 counts here and round 10 does not.
        if (ShootPracticeCtrl.currentRound > 10)
        {
            AchievementLoader.GetAchievementRealtimeData().finish_shoot_in_10_round++;
        }
		
		AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.shoot_game_result, ShootPracticeCtrl.currentRound);

        // Gold winnings are counted only for gold stakes; the finished round and the best combo
        // are recorded for either type.
        if (MissionCtrl.GetInstance() != null)
        {
            if (uiShootPractice.GetBetType() == PriceType.Gold)
            {
                MissionCtrl.GetInstance().m_dMissionSpecialData.AddWinGoldNumber(
                    ShootPracticeCtrl.winNumber);
            }
            MissionCtrl.GetInstance().m_dMissionSpecialData.AddFinishRound(
                ShootPracticeCtrl.currentRound,
                true);
            MissionCtrl.GetInstance().m_dMissionSpecialData.SetMaxComboNum(
                ShootPracticeCtrl.maxComboNum);
        }

        // Dispatching needs GameCtrl's mission entity ID, so without a GameCtrl the rest is
        // skipped.
        if (GameCtrl.GetInstance() == null)
        {
            return;
        }

        if (MissionCtrl.GetInstance() != null)
        {
            MissionCtrl.GetInstance().m_dMissionData.ShootPracticeCurrentRounds = ShootPracticeCtrl.currentRound;
        }
        MessageDispatcher.Instance.DispatchMsg(-1,
                            GameCtrl.GetInstance().m_MissionEntity.ID(),
                            FSMMessageType.Mission_SmallGameWin, MiniGameType.ShootPractice);
    }

    void UpdateState()
    {
        PriceType betType = uiShootPractice.GetBetType();
        switch (betType)
        {
            case PriceType.Gold:
                if (GameCtrl.GetInstance() != null)
                {
                    // The gold bonus is truncated to whole coins and written back into winNumber,
                    // e.g. 55 with a percent of 0.1 adds (int)5.5 = 5 and gives 60; a zero percent
                    // leaves it unchanged.
                    float percent = GameCtrl.GetInstance().m_pCtrlPlayer.m_dMyCtrlPlayerData.
                        m_dPropertyAdd.GetMoreGold;
                    if (percent > float.Epsilon)
                    {
                        ShootPracticeCtrl.winNumber += (int)(percent * ShootPracticeCtrl.winNumber);
                    }
                }
                GameDataSave.AddGold(ShootPracticeCtrl.winNumber);
                break;
            case PriceType.Gem:
                GameDataSave.AddGem(ShootPracticeCtrl.winNumber);
                break;
        }

        // Refreshes the money display after the payout.
        UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();

        betType = uiShootPractice.GetBetType();
        switch (betType)
        {
            case PriceType.Gem:
                sBetType.spriteName = MyString.CommonGemName;
                sWinType.spriteName = MyString.CommonGemName;
                break;
            case PriceType.Gold:
                sBetType.spriteName = MyString.CommonGoldName;
                sWinType.spriteName = MyString.CommonGoldName;
                break;
        }

        lBetNum.text = ShootPracticeCtrl.betNumber.ToString();
        lWinNum.text = ShootPracticeCtrl.winNumber.ToString();
        lScore.text = ShootPracticeCtrl.CurScore.ToString();

        // Breaking even counts as a win, e.g. bet 100 and win 100 plays the win sound; the
        // comparison uses the bonus-inclusive winNumber.
        if (ShootPracticeCtrl.winNumber >= ShootPracticeCtrl.betNumber)
        {
            AudioController.GetInstance().PlaySound(AudioName.win, 1.0f);
        }
        else
        {
            AudioController.GetInstance().PlaySound(AudioName.lose, 1.0f);
        }
    }
}
