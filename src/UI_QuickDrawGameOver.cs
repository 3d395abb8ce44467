/*
 * Shows the quick-draw results screen. On Show it credits the winnings, fills the bet, win and
 * round labels, plays a win or lose sound, and bumps daily, achievement and mission counters. It
 * also reports the result to the mission system and may show a full-screen ad. Game time stays
 * paused until Leave restores it. Retry animates out and asks GameCtrl to replay.
 */
using UnityEngine;
using System.Collections;

public class UI_QuickDrawGameOver : MonoBehaviour
{
	public UI_AnimationCtrl			uiAnimationCtrl;
	private UI_QuickDraw 			uiQuickDraw;

	public UIButton 				buttonLeave;
	public UIButton 				buttonRetry;

	public UILabel 					lBetNum;
	public UISprite 				sBetType;
	public UILabel 					lWinNum;
	public UISprite 				sWinType;
	public UILabel 					lRound;
	
	private bool buttonEnable = true;
	
	private void Start ()
	{
		UIEventListener.Get(buttonLeave.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(buttonRetry.gameObject).onClick = ButtonOnClicked;
	}
	
	private void Update ()
	{
		// Escape only closes the full-screen ad if it is showing. KeyEscapeClicked does nothing on
		// this screen.
		if (Input.GetKeyDown(KeyCode.Escape) && AndroidUnityInteract.isFullScreenSmallShowing())
		{
			AndroidUnityInteract.hideFullScreenSmall();
		}
		if (!buttonEnable)
		{
			return;
		}	
	}
	
	public void Show (UI_QuickDraw _uiQuickDraw)
	{
		// Requests a delayed full-screen ad on every Show, independent of the counter check below.
		AdVedioCallBack.Instance.ShowDelayFullScreen("12");
        Debug.Log("+++ UI_QuickDrawGameOver.Show()");
		// 时间暂停
		GameCtrl.SetTimeScale (0);

		uiQuickDraw	= _uiQuickDraw;
		
		gameObject.SetActiveRecursively(true);
		
		// UpdateState must run before CheckMission, because it adds the gold bonus to
		// QuickDrawCtrl.winNumber, which CheckMission then reports.
		UpdateState ();
		
		EnableButtons();
		
		// 检查任务
		CheckMission ();

        // 原生广告
        UI_DartGameOver.MiniGameFinishedTimesForAds++;
        if (UI_DartGameOver.MiniGameFinishedTimesForAds >= 1 && AndroidUnityInteract.CanShowFullScreen())
        {
            StartCoroutine(WaitingToShowAds());
        }
	}
	
	public void Hide (bool enforce)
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
	public void AnimationOutFinished ()
	{
		gameObject.SetActiveRecursively(false);
	}
	
	public void EnableButtons ()
	{
		buttonEnable = true;
		buttonLeave.isEnabled = true;
		buttonRetry.isEnabled = true;
	}
	public void DisableButtons ()
	{
		buttonEnable = false;
		buttonLeave.isEnabled = false;
		buttonRetry.isEnabled = false;
	}

    IEnumerator WaitingToShowAds()
    {
        float startTime = Time.realtimeSinceStartup;
        // Uses realtimeSinceStartup because the time scale is 0 here, so scaled time would not
        // advance.
        while (Time.realtimeSinceStartup - startTime < 0.1f)
        {
            yield return null;
        }
        // Resets the shared counter before the ad is shown.
        UI_DartGameOver.MiniGameFinishedTimesForAds = 0;
        AndroidUnityInteract.showFullScreenSmall();
    }

    public void KeyEscapeClicked ()
	{
	}
	
	
	private void ButtonOnClicked (GameObject button)
	{
		if (button == buttonLeave.gameObject)			// 离开
		{
			AudioController.GetInstance ().PlaySound(AudioName.ui_button_normal, 1.0f);

			// Time is restored before leaving, since Show paused it.
			GameCtrl.SetTimeScale (1);
			GameCtrl.GetInstance().QdGameOverLeave();
		}
		else if (button == buttonRetry.gameObject)		// 重来
		{
			AudioController.GetInstance ().PlaySound(AudioName.ui_button_normal, 1.0f);
			Hide(false);
			
			GameCtrl.GetInstance().QdGameOverRetry();
		}
	}
	
	// 任务检测
	private void CheckMission ()
	{
        DailyMissionLoader.GetDailyMissionRealtimeData().hasPlayQuickDraw++;
        UI_Manage.GetInstance().uiPlayingUICreator.CheckButtonMissionScale();
        AchievementLoader.GetAchievementRealtimeData().play_draw_num++;
		
		// Example: currentRound 6 counts toward the more-than-five-rounds achievement, but 5 does
		// not.
		if (QuickDrawCtrl.currentRound > 5)
        {
			AchievementLoader.GetAchievementRealtimeData().finish_draw_than_5_round++;
        }

		switch (GameSceneCtrl.GetCurrentScene())
		{
			case GameScenes.NoviceVillage:
				AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.draw_gamea_result, QuickDrawCtrl.currentRound);
				break;
			case GameScenes.Canyon:
				AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.draw_gameb_result, QuickDrawCtrl.currentRound);
				break;
			case GameScenes.Mine:
				AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.draw_gamec_result, QuickDrawCtrl.currentRound);
				break;
			default:
				break;
		
		}

        // The special mission data is only updated when a MissionCtrl instance exists.
        if (MissionCtrl.GetInstance() != null)
        {
            if (uiQuickDraw.GetBetType() == PriceType.Gold)
            {
                MissionCtrl.GetInstance().m_dMissionSpecialData.AddWinGoldNumber(QuickDrawCtrl.winNumber);
            }
            MissionCtrl.GetInstance().m_dMissionSpecialData.AddFinishRound(1, false);
        }
		
		// Without a GameCtrl instance, the round count and the win message are skipped.
		if (GameCtrl.GetInstance() == null)
		{
			return;	
		}
				
		if (MissionCtrl.GetInstance() != null)
		{
			MissionCtrl.GetInstance().m_dMissionData.QuickDrawCurrentRounds = QuickDrawCtrl.currentRound;
		}
		MessageDispatcher.Instance.DispatchMsg (-1, GameCtrl.GetInstance().m_MissionEntity.ID (), FSMMessageType.Mission_SmallGameWin, MiniGameType.QuickDraw);
	}
	
	// 更新状态
	private void UpdateState ()
	{

        // The winnings are credited in this game's own bet type, the one the icons below show.
        switch (uiQuickDraw.GetBetType())
        {
            case PriceType.Gold: //! 占卜师加金币
                if (GameCtrl.GetInstance() != null)
                {
                    float moreGoldRate = GameCtrl.GetInstance().m_pCtrlPlayer.m_dMyCtrlPlayerData.m_dPropertyAdd.GetMoreGold;
                    if (moreGoldRate > float.Epsilon)
                    {
                        // Gold bonus, truncated to int. Example: winNumber 200 at rate 0.25 adds
                        // 50, giving 250. At rate 0.1 on 15, 1.5 becomes 1.
                        QuickDrawCtrl.winNumber += (int)(moreGoldRate * QuickDrawCtrl.winNumber);
                    }
                }
                GameDataSave.AddGold(QuickDrawCtrl.winNumber);
                break;
            case PriceType.Gem:
		        GameDataSave.AddGem(QuickDrawCtrl.winNumber);
                break;
        }
		UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();
		
		switch (uiQuickDraw.GetBetType())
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
		
		lBetNum.text = QuickDrawCtrl.betNumber.ToString();
		lWinNum.text = QuickDrawCtrl.winNumber.ToString();
		// Shows currentRound minus one. Example: currentRound 4 displays "3".
		lRound.text = (QuickDrawCtrl.currentRound - 1).ToString();

        AudioController.GetInstance().ClearMusic(AudioName.game_draw_bgm);
        // Breaking even (winnings equal to the stake) plays the win sound.
        if (QuickDrawCtrl.winNumber >= QuickDrawCtrl.betNumber)
        {
            AudioController.GetInstance().PlaySound(AudioName.win, 1.0f);
        }
        else
        {
            AudioController.GetInstance().PlaySound(AudioName.lose, 1.0f);
        }
	}
}
