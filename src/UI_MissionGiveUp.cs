/*
 * Shows a confirm popup for retry, give up or back, opened either from battle or from the
 * mission-failed window. Show records the caller, and Retry and GiveUp branch on it. From the
 * failed window they go through UI_MissionRelate, so UI_MissionFailed does the work; otherwise
 * MissionCtrl is called directly. Show sets time scale to zero and pushes an escape listener,
 * which Hide restores and pops.
 */
using UnityEngine;

public class UI_MissionGiveUp : MonoInstance<UI_MissionGiveUp>, UIBase
{
	public UI_AnimationCtrl uiAnimationCtrl;
	UI_MissionRelate uiMissionRelate;
	/// <summary>
	/// Only compared against MissionRelateUI_MissionFailed; any other value takes the battle path.
	/// </summary>
	UIWindows whichCallMe;	//big hole which should be optimized
	
	public UIButton buttonRetry;
	public UIButton buttonGiveUp;
	public UIButton buttonBack;
	
    void Start()
    {
		UIEventListener.Get(buttonRetry.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(buttonGiveUp.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(buttonBack.gameObject).onClick = ButtonOnClicked;
    }
	
	public void Show(UI_MissionRelate uiParent, UIWindows _whichCallMe)
	{
		uiMissionRelate = uiParent;
		whichCallMe = _whichCallMe;
		gameObject.SetActiveRecursively(true);
		UpdateMission();
		EnableButtons();
		// No callback when opening; the out callback deactivates the window after Hide.
		uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale, null, AnimationOutFinished);
		GameCtrl.SetTimeScale(0.0f);
		UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);
	}
	
	public void Hide()
	{
		DisableButtons();
		GameCtrl.RecoverTimeScale();
		UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);
		uiAnimationCtrl.Hide();
	}
	
	public void AnimationOutFinished()
	{
		gameObject.SetActiveRecursively(false);
	}
	
	public void EnableButtons()
	{
		buttonRetry.isEnabled = true;
		buttonGiveUp.isEnabled = true;
		buttonBack.isEnabled = true;
	}
	
	public void DisableButtons()
	{
		buttonRetry.isEnabled = false;
		buttonGiveUp.isEnabled = false;
		buttonBack.isEnabled = false;
	}
	
	/// <summary>
	/// Escape acts as Back only while Back is visible and enabled, so it is ignored once Hide has
	/// disabled the buttons.
	/// </summary>
	public void KeyEscapeClicked()
	{
		if (buttonBack.gameObject.active && buttonBack.isEnabled)
		{
			ButtonOnClicked(buttonBack.gameObject);
		}
	}
	
	void ButtonOnClicked(GameObject button)
	{
		if (button == buttonRetry.gameObject)
		{
			AdVedioCallBack.Instance.ShowDelayFullScreen("19");
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1.0f);
			if (whichCallMe != UIWindows.MissionRelateUI_MissionFailed)	//来自战斗
			{
				MissionCtrl.GetInstance().RetryMission();
			}
			else	//来自任务失败界面
			{
				// Through the parent this reaches UI_MissionFailed.RetryMission, which hides the
				// failed window; this popup then hides itself.
				UI_Manage.GetInstance().uiMissionRelateCreator.RetryMission();
			}
			Hide();
		}
		else if (button == buttonGiveUp.gameObject)
		{
			AdVedioCallBack.Instance.ShowDelayFullScreen("18");
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1.0f);
			if(GameDataSave.ReceivedCurMissionMain)
			{
				AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.main_quest_giveup, GameDataSave.MissionMainID);
			}
			else
			{
				AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.side_quest_giveup, GameDataSave.MissionBranchID);
			}
			
			if (whichCallMe != UIWindows.MissionRelateUI_MissionFailed)	//来自战斗
			{
				MissionCtrl.GetInstance().MissionFailedClear();
				MissionCtrl.GetInstance().InitNextMission();

				#region ミッション入りの時に作成のアイテムデータが正常ではない
				UI_Manage.GetInstance().uiReplayMissionCreator.UpdateState();
				#endregion
			}
			else	//来自任务失败界面
			{
				UI_Manage.GetInstance().uiMissionRelateCreator.GiveUpMission();
			}
			Hide();
		}
		else if (button == buttonBack.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_close, 1.0f);
			Hide();
		}
	}
	
	/// <summary>
	/// Skips the check when no MissionCtrl instance exists. When IsInMissionKillAllPeople is true,
	/// Retry is hidden and GiveUp is centered at x 0; otherwise GiveUp sits at x 80.
	/// </summary>
	void UpdateMission()
	{
		if (MissionCtrl.GetInstance() != null && MissionCtrl.GetInstance().IsInMissionKillAllPeople())
		{
			buttonRetry.gameObject.SetActiveRecursively(false);
			Vector3 temp = buttonGiveUp.transform.localPosition;
			temp.x = 0;
			buttonGiveUp.transform.localPosition = temp;
		}
		else
		{
			Vector3 temp = buttonGiveUp.transform.localPosition;
			temp.x = 80;
			buttonGiveUp.transform.localPosition = temp;
		}
	}
}
