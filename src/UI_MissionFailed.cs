/*
 * Drives the mission-failed popup inside the mission-related UI. Show copies the caller's
 * parameters and fills in the mission title and special-goal marks. It chooses the retry-only or
 * retry-and-continue layout, decides whether continuing is free today, sets time scale to zero and
 * pushes an escape listener; Hide restores both. Once the open animation ends, AnimationInFinished
 * counts failures to pick a full-screen ad, a special offer or a tutorial step. The buttons lead
 * to retry, a paid or free continue, the give-up window, the shop, or a rewarded ad whose success
 * continues for free.
 */
using UnityEngine;

public class UI_MissionFailed : MonoInstance<UI_MissionFailed>, UIBase
{
	public UI_AnimationCtrl uiAnimationCtrl;
	UI_MissionRelate uiMissionRelate;
	
	public UIButton buttonRetry;
	public UIButton buttonContinue;
	public UIButton buttonGiveUp;
	public UIButton buttonRetry2;
	public UIButton buttonStore;
	
	public UILabel lMissionName;
	public GameObject objectRetry;
	public GameObject objectRetryContinue;
	
	public UIButton btUnityAds;
	public UISprite sUnityAds;
	
	public GameObject ExtraDescibe1;
	public GameObject ExtraDescibe2;
	public UISprite spriteExtra1;
	public UISprite spriteExtra2;
	public UILabel labelExtra1;
	public UILabel labelExtra2;
	public GameObject objectCost;
	public UISprite spriteCost;		//消耗的费用的图片显示（钻石or金币）
	public UILabel labelCost;		//消耗的费用的数值
	public GameObject objectFreeContinue;
	public UILabel lFreeTimes;
	
	#region purchase price
	/// <summary>
	/// Currency that ContinueMission charges price in; only Gem and Gold have a charging branch, so
	/// any other value revives without deducting.
	/// </summary>
	PriceType priceType;
	/// <summary>
	/// Show sets it to 5, or to 0 when a free continue applies; a click on Continue treats 0 or
	/// less as a free use.
	/// </summary>
	int price;
	#endregion
	
	bool buttonEnable;
	/// <summary>
	/// Show sets a 0.2 second period, and Update refreshes the ad button each time that period
	/// ends.
	/// </summary>
	FlexibleRealTimeRegulator m_tTimeRegular;	//刷新频率管理器
	
	/// <summary>
	/// Guards the one-time reset of localScale to one in Show.
	/// </summary>
	bool hasSetScale;
	
	/// <summary>
	/// 任务失败次数计数，用于控制全屏广告的弹出
	/// </summary>
	public static int MissionFailedTimesForAds = 0;	
    /// <summary>
    /// All six buttons share ButtonOnClicked, which tells them apart by comparing the clicked
    /// GameObject.
    /// </summary>
    void Start()
    {
		UIEventListener.Get(buttonRetry.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(buttonRetry2.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(buttonContinue.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(buttonGiveUp.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(buttonStore.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(btUnityAds.gameObject).onClick = ButtonOnClicked;
    }
	
	/// <summary>
	/// Checks ad readiness only when the regulator's period ends, then re-arms it, rather than on
	/// every frame.
	/// </summary>
	void Update()
	{
		if(m_tTimeRegular.IsTimeEnd())
		{
			m_tTimeRegular.ReEnableRegulator();
			UpdateUnityAdsButton();
		}
	}
	
	public void Show(UI_MissionRelate uiParent, MissionRelateWindows window, UIMissionRelatePara para)
	{
		uiMissionRelate = uiParent;
		// Keeps a copy, so later writes by SetCurrentWindow to the parent's shared uiPara don't
		// change this window's flags such as IsShopCallMe.
		uiMissionRelPara = new UIMissionRelatePara(para);
		if (!hasSetScale)
		{
			transform.localScale =Vector3.one;
			hasSetScale = true;
		}
		gameObject.SetActiveRecursively(true);
		// Default cost, which the retry-only layout keeps; the continue case below may lower it to
		// 0.
		price = 5;
		// Must run after uiMissionRelPara is set above, because UpdateMission reads IsShopCallMe.
		UpdateMission();
		switch (window)
		{
		case MissionRelateWindows.MissionFailed_Retry:
			objectRetryContinue.SetActiveRecursively(false);
			break;
		case MissionRelateWindows.MissionFailed_RetryContinue:
			objectRetry.SetActiveRecursively(false);
			
			bool isFreeContinue = false;
			// Example: with an allowance of 2, a saved day equal to today and 1 use already made,
			// the continue is free and shows "x1"; on a new day the count resets to 0 and shows
			// "x2". An allowance of 0 is never free.
			int freeTimes = (int)GameCtrl.GetInstance().m_pCtrlPlayer.m_dMyCtrlPlayerData.m_dPropertyAdd.FreeContinueTimes;
			if (freeTimes > 0)
			{
				if (GameDataSave.FreeRevivalDayTime != MathfVec.GetNativeDayTime())
				{
					GameDataSave.FreeRevivalDayTime = MathfVec.GetNativeDayTime();
					GameDataSave.FreeRevivalTimesToday = 0;
					isFreeContinue = true;
				}
				else if (GameDataSave.FreeRevivalTimesToday < freeTimes)
				{
					isFreeContinue = true;
				}
			}
			if (isFreeContinue)
			{
				objectFreeContinue.SetActiveRecursively(true);
				objectCost.SetActiveRecursively(false);
				lFreeTimes.text = "x" + (freeTimes - GameDataSave.FreeRevivalTimesToday).ToString();
				// With price 0, ContinueMission still runs its paid branch, but it compares the
				// balance against 0 and deducts 0.
				price = 0;
			}
			else
			{
				objectFreeContinue.SetActiveRecursively(false);
				objectCost.SetActiveRecursively(true);
				price = 5;
			}
			break;
		}
		EnableButtons();
		// AnimationInFinished runs the ad and tutorial logic once the window is fully shown;
		// AnimationOutFinished deactivates it after Hide.
		uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale, AnimationInFinished, AnimationOutFinished);
		// Time scale stays at 0 until Hide calls RecoverTimeScale, and the listener pushed next is
		// popped there, so Show and Hide must be paired.
		GameCtrl.SetTimeScale(0f);
		UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);
		m_tTimeRegular.ResetPeriodTime(0.2f);
		// The ad button starts grey; Update lights it once ads report ready.
		isUnityAdsReady = false;
		SetUnityAdsButtonState(false);
	}
	
	/// <summary>
	/// Ends an active failure-screen tutorial step before closing.
	/// </summary>
	public void Hide()
	{
		//如果点击屏幕外的任意地方或点击商店返回时，此时为新手引导第3步 (为3的时候都是点击返回进入界面的时候，新手引导等待玩家重新购买武器后再进入如下代码)
		if (UI_Manage.GetInstance().uiCommon.uiTutorial.GetCurStep() == TutorialStep.MissionFailedCloseGiveUp ||
		    UI_Manage.GetInstance().uiCommon.uiTutorial.GetCurStep() == TutorialStep.MissionFailedBuyWeapon)
		{
			CloseTutorial();
		}
		
		DisableButtons();
		GameCtrl.RecoverTimeScale();
		UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);
		// The window is deactivated later, in AnimationOutFinished, not here.
		uiAnimationCtrl.Hide();
	}
	
	/// <summary>
	/// Does nothing when returning from the shop or when full-screen ads are not allowed; the
	/// counters are not touched then either.
	/// </summary>
	public void AnimationInFinished()
	{
		//渠道用户不出大广告
		if(AndroidUnityInteract.CanShowFullScreen() 
			&& (uiMissionRelPara == null || !uiMissionRelPara.IsShopCallMe) 	//商店に戻られた場合は大広告出さない
			)
		{
			MissionFailedTimesForAds++;
			// Counts consecutive failures of the same branch mission. A main mission, or a
			// different mission, restarts the count at 1. Example: failing branch mission 7 five
			// times in a row reaches the threshold below, while failing main mission 7 always
			// leaves it at 1.
			if (lastMissionType == missionType && missionType == MissionUnlockType.Branch && lastMissionID == missionID)
			{
				sameMissionFailedNum++;
			}
			else
			{
				lastMissionType =  missionType;
				lastMissionID = missionID;
				sameMissionFailedNum = 1;
			}
			
			#region popup buy weapon during tutorial
			// Fires once, because HasPlayedCloseGiveUp is set here, and it skips the ad switch
			// even though MissionFailedTimesForAds was already raised.
			if (sameMissionFailedNum >= 5	//5回目
			    && GameDataSave.HasPlayedTutorial && !GameDataSave.HasPlayedCloseGiveUp && !uiMissionRelPara.IsShopCallMe)	//有没玩过新手关卡	
			{
				sameMissionFailedNum = 0;
				Debug.Log("****************TutorialStep.MissionFailedCloseGiveUp");
				GameDataSave.HasPlayedCloseGiveUp = true;
				UI_Manage.GetInstance().uiCommon.uiTutorial.SetTutorialShow(TutorialStep.MissionFailedCloseGiveUp);	//开始示教3 不能在点击放弃关闭界面
			}
			else if(uiMissionRelPara != null && !uiMissionRelPara.IsShopCallMe)
			{
				// Cycles 1, 2, 3 and then resets. The default branch is reached when the tutorial
				// branch above swallowed a pass: the counter goes from 2 to 3 without a switch, so
				// the next failure makes it 4, which lands here and resets it.
				switch (MissionFailedTimesForAds)
				{
				case 1:		//1回目
					AndroidUnityInteract.showFullScreenSmall();
					Debug.Log("****************1AndroidUnityInteract.showFullScreenSmall()");
					break;
				case 2:		//2回目
					if (LimitedOfferLoader.CanShowSpecialOffer())
					{
						UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_SpecialOffer_Show,UIWindows.MissionRelateUI);
						Debug.Log("****************LimitedOfferLoader.CanShowSpecialOffer()");
					}
					else
					{
						AndroidUnityInteract.showFullScreenSmall();
						Debug.Log("****************2AndroidUnityInteract.showFullScreenSmall()");
					}
					break;
				case 3:		//3回目
					// The weapon tutorial shows at most once, since HasPlayedBuyWeapon is set
					// before the step is shown.
					if (GameDataSave.HasPlayedTutorial && !GameDataSave.HasPlayedBuyWeapon && GameDataSave.Gold >= 10000 	//没做过买武器示教且金币足够
					    && !GunLoader.HasBuyedGoodWeapon(10000, 100)) {	//未购入10000力100速度的枪则出买武器框
						GameDataSave.HasPlayedBuyWeapon = true;
						UI_Manage.GetInstance().uiCommon.uiTutorial.SetTutorialShow(TutorialStep.MissionFailedBuyWeapon);	//开始示教3 不能在点击放弃关闭界面
						Debug.Log("****************TutorialStep.MissionFailedBuyWeapon");
					}
					else
					{
						AndroidUnityInteract.showFullScreenSmall();
						Debug.Log("****************3AndroidUnityInteract.showFullScreenSmall()");
					}
					// The reset runs after either branch, so the next counted failure starts again
					// at case 1.
					MissionFailedTimesForAds = 0;	//重新计数
					break;
				default:	//4回目
					MissionFailedTimesForAds = 0;
					AndroidUnityInteract.showFullScreenSmall();
					Debug.Log("****************4AndroidUnityInteract.showFullScreenSmall()");
					break;
				}
			}
			#endregion
		}
	}
	
	public void AnimationOutFinished()
	{
		gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// UI_MissionRelate also calls this and DisableButtons when it toggles its children.
	/// </summary>
	public void EnableButtons()
	{
		buttonEnable = true;
		buttonRetry.isEnabled = true;
		buttonRetry2.isEnabled = true;
		buttonContinue.isEnabled = true;
		buttonGiveUp.isEnabled = true;
		buttonStore.isEnabled = true;
		btUnityAds.isEnabled = true;
	}
	
	public void DisableButtons()
	{
		buttonEnable = false;
		buttonRetry.isEnabled = false;
		buttonRetry2.isEnabled = false;
		buttonContinue.isEnabled = false;
		buttonGiveUp.isEnabled = false;
		buttonStore.isEnabled = false;
		btUnityAds.isEnabled = false;
	}
	
	/// <summary>
	/// Escape never closes this window. It only dismisses a small full-screen ad that is showing
	/// and ends a failure-screen tutorial step.
	/// </summary>
	public void KeyEscapeClicked()
	{
		if (AndroidUnityInteract.isFullScreenSmallShowing())	//为了消除屏幕中出屏广的情况下，点返回直接返回MissionFailed界面的bug
			AndroidUnityInteract.hideFullScreenSmall();
		//如果点击屏幕外的任意地方或点击商店返回时，此时为新手引导第3步 (为3的时候都是点击返回进入界面的时候，新手引导等待玩家重新购买武器后再进入如下代码)
		if (UI_Manage.GetInstance().uiCommon.uiTutorial.GetCurStep() == TutorialStep.MissionFailedCloseGiveUp ||
		    UI_Manage.GetInstance().uiCommon.uiTutorial.GetCurStep() == TutorialStep.MissionFailedBuyWeapon)
		{
			CloseTutorial();
		}
	}
	
	/// <summary>
	/// Any click ends an active failure-screen tutorial step before the button's own action runs.
	/// </summary>
	void ButtonOnClicked(GameObject button)
	{
		//如果点击屏幕外的任意地方或点击商店返回时，此时为新手引导第3步 (为3的时候都是点击返回进入界面的时候，新手引导等待玩家重新购买武器后再进入如下代码)
		if (UI_Manage.GetInstance().uiCommon.uiTutorial.GetCurStep() == TutorialStep.MissionFailedCloseGiveUp ||
		    UI_Manage.GetInstance().uiCommon.uiTutorial.GetCurStep() == TutorialStep.MissionFailedBuyWeapon)
		{
			CloseTutorial();
		}

		if (button == buttonStore.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1.0f);
			AudioController.GetInstance().ClearMusic(AudioName.env);		//强制停止环境音效
			AudioController.GetInstance().PlaySound(AudioName.music_main);
			// Hiding before the shop opens restores the time scale and pops this window's escape
			// listener. The shop then receives this window as the caller, together with its copied
			// parameters.
			Hide();
			UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Shop_Show,new ShopParam(ShopWindow.Weapon,UIWindows.MissionRelateUI_MissionFailed,uiMissionRelPara));
		}
		else
		if (button == buttonRetry.gameObject || button == buttonRetry2.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1.0f);
			RetryMission();
		}
		else if (button == buttonContinue.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1.0f);
			// Raises the daily count before continuing, so the next failure sees one fewer free
			// use.
			if (price <= 0)
			{
				GameDataSave.FreeRevivalTimesToday++;
			}
			ContinueMission(false);
		}
		else
		if (button == buttonGiveUp.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_close, 1.0f);
			// Names this window as the caller, so UI_MissionGiveUp sends retry and give-up back
			// through UI_MissionRelate to this class. This window is not hidden here.
			uiMissionRelate.SetCurrentWindow(MissionRelateWindows.MissionGiveUp,UIWindows.MissionRelateUI_MissionFailed);
		}
		else if (button == btUnityAds.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1.0f);
			// When ads aren't ready, the click only plays the sound; on success,
			// UnityAdsPlayedSuccessed continues for free.
			if (AndroidUnityInteract.IsUnityAdsReady())
			{
				AndroidUnityInteract.ShowUnityAds(UnityAdsPlayedSuccessed);
			}
		}
	}
	
	/// <summary>
	/// Also reached from the give-up window through UI_MissionRelate.RetryMission.
	/// </summary>
	public void RetryMission()
	{
		MissionCtrl.GetInstance().RetryMission();
		Hide();
		MessageDispatcher.Instance.DispatchMsg(0, GameCtrl.GetInstance().m_pCtrlPlayer.ID(), FSMMessageType.MyCtrl_RecoverSuccess);
	}
	
	/// <summary>
	/// IsFree skips charging, which is the rewarded-ad path. Example: price 5 with 3 gems opens the
	/// store and returns, leaving the window open and time paused; with 8 gems, 3 remain and the
	/// player is revived at full health.
	/// </summary>
	public void ContinueMission(bool IsFree)
	{
		if(IsFree == false)
		{
			switch(priceType)
			{
			case PriceType.Gem:
				if(GameDataSave.Gem < (int)price)
				{
					UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show, new StoreParam(PriceType.Gem,UIWindows.MissionRelateUI));
					return;
				}
				GameDataSave.AddGem(-(int)price);
				break;
			case PriceType.Gold:
				if(GameDataSave.Gold < (int)price)
				{
					UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show, new StoreParam(PriceType.Gold,UIWindows.MissionRelateUI));
					return;
				}
				GameDataSave.AddGold(-(int)price);
				break;
			}
		}
		MyPlayerRealtimeData myPlayerRealtimeData = MyPlayerLoader.GetMyPlayerRealtimeData();
		myPlayerRealtimeData.current_blood = myPlayerRealtimeData.max_blood;
		UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateBlood();
		UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();
		MessageDispatcher.Instance.DispatchMsg(0, GameCtrl.GetInstance().m_pCtrlPlayer.ID(), FSMMessageType.MyCtrl_RecoverSuccess);
		Hide();
	}
	
	/// <summary>
	/// Reached from the give-up window through UI_MissionRelate. Current health is raised to at
	/// least 10: 0 becomes 10, and 25 stays 25.
	/// </summary>
	public void GiveUpMission()
	{
		MissionCtrl.GetInstance().MissionFailedClear();
		MissionCtrl.GetInstance().InitNextMission();
		MyPlayerRealtimeData myPlayerRealtimeData = MyPlayerLoader.GetMyPlayerRealtimeData();
		myPlayerRealtimeData.current_blood = Mathf.Max(10, myPlayerRealtimeData.current_blood);	//みんな消したから血も最低限回復
		UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateBlood();
		UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();
		MessageDispatcher.Instance.DispatchMsg(0, GameCtrl.GetInstance().m_pCtrlPlayer.ID(), FSMMessageType.MyCtrl_RecoverSuccess);
		Hide();
	}
	
	#region "UpdateViews -Start"
	/// <summary>
	/// Picks main or branch from ReceivedCurMissionMain and stores missionType and missionID for
	/// the failure streak. The title and description arrays are indexed by missionID, so the ID
	/// must be in range.
	/// </summary>
	void UpdateMission()
	{
		if (!uiMissionRelPara.IsShopCallMe)	// 如果在商店不喊出下面这声
		{
			AudioController.GetInstance().PlaySound(AudioName.lose, 1.0f);
		}
		if (GameDataSave.ReceivedCurMissionMain)
		{
			missionType = MissionUnlockType.Main;
			missionID = GameDataSave.MissionMainID;
			lMissionName.text = MissionString.MissionMainTitle[missionID];
			AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.main_quest_lose, missionID);
		}
		else
		{
			missionType = MissionUnlockType.Branch;
			missionID = GameDataSave.MissionBranchID;
			lMissionName.text = MissionString.MissionBranchTitle[missionID];
			AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.side_quest_lose, missionID);
		}
		
		// Each goal slot shows the finished sprite if its saved flag is set or
		// CheckSpecialFinished reports it done; otherwise it shows the not-have sprite, which is
		// also used when the slot is None.
		switch(missionType)
		{
		case MissionUnlockType.Main:
			MissionMainOriData mainOriData = MissionMainLoader.GetMissionOriData(missionID);
			MissionMainRealData mainRealData = MissionMainLoader.GetMissionMainRealData(missionID);
			if (mainOriData.specialMission01 != SpecialMission.None)
			{
				if (mainRealData.hasFinishedSpecial1 || MissionCtrl.GetInstance().CheckSpecialFinished(mainOriData.specialMission01, mainOriData.special_01_para, true))
				{
					spriteExtra1.spriteName = MyString.SpecMisFinishedUIname;
				}
				else
				{
					spriteExtra1.spriteName = MyString.SpecMisNoHaveUIname;
				}
			}
			else
			{
				spriteExtra1.spriteName = MyString.SpecMisNoHaveUIname;
			}
			if (mainOriData.specialMission02 != SpecialMission.None)
			{
				if (mainRealData.hasFinishedSpecial2 || MissionCtrl.GetInstance().CheckSpecialFinished(mainOriData.specialMission02, mainOriData.special_02_para, true))
				{
					spriteExtra2.spriteName = MyString.SpecMisFinishedUIname;
				}
				else
				{
					spriteExtra2.spriteName = MyString.SpecMisNoHaveUIname;
				}
			}
			else
			{
				spriteExtra2.spriteName = MyString.SpecMisNoHaveUIname;
			}
			labelExtra1.text = MissionString.SpecialMissionMainDescibe1[missionID];
			labelExtra2.text = MissionString.SpecialMissionMainDescibe2[missionID];
			break;
		case MissionUnlockType.Branch:
			MissionBranchOriData branchOriData = MissionBranchLoader.GetMissionBranchOriData(missionID);
			MissionBranchRealData branchRealData = MissionBranchLoader.GetMissionBranchRealData(missionID);
			if (branchOriData.specialMission01 != SpecialMission.None)
			{
				if (branchRealData.hasFinishedSpecial1 || MissionCtrl.GetInstance().CheckSpecialFinished(branchOriData.specialMission01, branchOriData.special_01_para, true))
				{
					spriteExtra1.spriteName = MyString.SpecMisFinishedUIname;
				}
				else
				{
					spriteExtra1.spriteName = MyString.SpecMisNoHaveUIname;
				}
			}
			else
			{
				spriteExtra1.spriteName = MyString.SpecMisNoHaveUIname;
			}
			if (branchOriData.specialMission02 != SpecialMission.None)
			{
				if (branchRealData.hasFinishedSpecial2 || MissionCtrl.GetInstance().CheckSpecialFinished(branchOriData.specialMission02, branchOriData.special_02_para, true))
				{
					spriteExtra2.spriteName = MyString.SpecMisFinishedUIname;
				}
				else
				{
					spriteExtra2.spriteName = MyString.SpecMisNoHaveUIname;
				}
			}
			else
			{
				spriteExtra2.spriteName = MyString.SpecMisNoHaveUIname;
			}
			labelExtra1.text = MissionString.SpecialMissionBranchDescibe1[missionID];
			labelExtra2.text = MissionString.SpecialMissionBranchDescibe2[missionID];
			break;
		}
	}
	#endregion
	
	/// <summary>
	/// Last state applied to the ad button, so sprites change only when readiness flips.
	/// </summary>
	bool isUnityAdsReady;
	/// <summary>
	/// Null until the first Show; AnimationInFinished checks it for that reason.
	/// </summary>
	UIMissionRelatePara uiMissionRelPara;
	void UpdateUnityAdsButton()
	{
		if (AndroidUnityInteract.IsUnityAdsReady())
		{
			if (!isUnityAdsReady)
				SetUnityAdsButtonState(true);
		}
		else
		{
			if (isUnityAdsReady)
				SetUnityAdsButtonState(false);
		}
	}
	/// <summary>
	/// Keeps the button's normal sprite and the separate sprite on the same name.
	/// </summary>
	void SetUnityAdsButtonState(bool isReady)
	{
		isUnityAdsReady = isReady;
		if (isReady)
		{
			btUnityAds.normalSprite = "BT_shangDian";
			sUnityAds.spriteName = "BT_shangDian";
		}
		else
		{
			btUnityAds.normalSprite = "UI_FREE_greybackground";
			sUnityAds.spriteName = "UI_FREE_greybackground";
		}
	}
	
	/// <summary>
	/// Greys the button first; the continue that follows charges nothing and does not count a free
	/// daily use.
	/// </summary>
	public void UnityAdsPlayedSuccessed()	//for direct continue
	{
		SetUnityAdsButtonState(false);
		if(gameObject.active)	//if no check here, it will bring out some bugs, for eg, you play mission which needs free watching ads to unlock, than click return button to back this window, then you will be continue mission unexpected one
			ContinueMission(true);
	}
	
	/// <summary>
	/// Ends the tutorial by jumping to FinishedAll, whichever failure-screen step was active.
	/// </summary>
	void CloseTutorial()
	{
		UI_Manage.GetInstance().uiCommon.uiTutorial.SetTutorialShow(TutorialStep.FinishedAll);
	}
	
	/// <summary>
	/// Failure-streak state that persists on this instance between showings.
	/// </summary>
	private MissionUnlockType lastMissionType;
	private int lastMissionID;
	private int sameMissionFailedNum;
	/// <summary>
	/// Refreshed by UpdateMission on each Show.
	/// </summary>
	MissionUnlockType missionType;
	int missionID;
}
