using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_ReplayMission : MonoInstance<UI_ReplayMission>, UIBase
{
	public UI_AnimationCtrl uiAnimationCtrl;
	public UIButton buttonBack;

	public List<UI_ReplayMission_Item> replayMissionItem;
	public UIScrollView uiScrollView;
	public UIGrid uiGrid;
	public GameObject ItemPrefab;

	public UIButton buttonMainMission;
	public UIButton buttonSideMission;
	public Transform MainMissionTrans;
	public Transform SideMissionTrans;
	public UIButton buttonDailyMission;
	public Transform DailyMissionTrans;

	public GameObject labelSideNoMission;
	public GameObject labelMainReplay;
	public GameObject labelSideDescribe;
	
	public float NormalY;
	public float CenterY;
	
	UIWindows whichCallMe;
	bool hasSetScale;
		
	
	// -------------------------------------------------
	
	void Start()
	{
		UIEventListener.Get(buttonBack.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(buttonMainMission.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(buttonSideMission.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(buttonDailyMission.gameObject).onClick = ButtonOnClicked;
		
	}
	
	void Update ()
	{
		if (UI_Manage.GetInstance().uiCommon.uiTutorial.GetCurStep() == TutorialStep.ClickSideMission)
		{
			if (Input.GetKeyDown (KeyCode.Escape)		||
			    (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began)  ||
			    Input.GetMouseButtonDown (0))	
			{
				UI_Manage.GetInstance().uiCommon.uiTutorial.SetTutorialShow(TutorialStep.FinishedAll);
			}
		}
	}

	//-------------------------------------------------
	public void Show(object param)
	{
		
#if (UNITY_ANDROID && !UNITY_EDITOR)
		Adunion4Unity.Instance.HiddenVideoIcon();
#endif
		
		//全屏广告播放控制
		AdVedioCallBack.Instance.ShowDelayFullScreen ("16");
		
		Debug.Log("+++ UI_ReplayMission.Show()");
		
		GameCtrl.SetTimeScale(0);
		
		curState = ReplayMissionState.Null;
		
		if (hasSetScale == false)
		{
			transform.localScale = Vector3.one;
			hasSetScale = true;
		}
		gameObject.SetActiveRecursively(true);

		if (GameDataSave.ReceivedCurMissionMain || ShouldShowMainMissionReplay())
		{
			SetCurMissionType(ReplayMissionState.ShowingMainMission);
		}
		else if (GameDataSave.ReceivedCurMissionBranch)
		{
			SetCurMissionType(ReplayMissionState.ShowingSideMission);
		}
		else if (MissionCtrl.ShouldNavMission)
		{
			switch(MissionCtrl.NavMissionType)
			{
			case MissionUnlockType.Main:
				SetCurMissionType(ReplayMissionState.ShowingMainMission);
				break;
			case MissionUnlockType.Branch:
				SetCurMissionType(ReplayMissionState.ShowingSideMission);
				break;
			}
		}
		else
			SetCurMissionType(ReplayMissionState.ShowingDailyMission);

		if (param != null)
		{
			whichCallMe = (UIWindows) ((int)param);
		}
		
		EnableButtons();
		
		UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);
		uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale, null, AnimationOutFinished);

		AndroidUnityInteract.showFeatureView(AndroidUnityInteract.FeatureViewPosType.MIDDLE);

		if (GameDataSave.HasPlayedTutorial && AndroidUnityInteract.GetShowFullScreenLastTimeDuration() >= 60)
		{
			//显示小插屏
			StartCoroutine(WaitingToShowAds());
		}
	}

	IEnumerator WaitingToShowAds()
	{
		float startTime = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup - startTime < 0.1f)
		{
			yield return null;
		}
		AndroidUnityInteract.showFullScreenSmall();
	}
	
	public void Hide(object param)
	{
		if (Adunion4Unity.needVideoIcon2)
		{
			Adunion4Unity.Instance.ShowVideoIcon2();
		}

		AndroidUnityInteract.hideFeatureView();
		DisableButtons();
		GameCtrl.RecoverTimeScale();
		
		UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);
		uiAnimationCtrl.Hide(false);
	}
	
	public void AnimationOutFinished()
	{
		gameObject.SetActiveRecursively(false);
	}
	
	public void EnableButtons()
	{
		buttonBack.isEnabled =   true;
		buttonMainMission.isEnabled = true;
		buttonSideMission.isEnabled = true;
		buttonDailyMission.isEnabled = true;
	}
	
	public void DisableButtons()
	{
		buttonBack.isEnabled = false;
		buttonMainMission.isEnabled = false;
		buttonSideMission.isEnabled = false;
		buttonDailyMission.isEnabled = false;
	}
	
	public void KeyEscapeClicked()
	{	
		if (buttonBack.gameObject.active)
		{
			if(AndroidUnityInteract.isFullScreenSmallShowing())//如果小插屏可见则关闭它
			{
				AndroidUnityInteract.hideFullScreenSmall();
				return;
			}
			ButtonOnClicked(buttonBack.gameObject);	
		}	
	}
	
	//return Ture : show replay of main mission
	public bool ShouldShowMainMissionReplay()
	{
		if (GameDataSave.ReceivedCurMissionMain || GameDataSave.ReceivedCurMissionBranch)
			return false;
		
        //上一关是主线教程
        bool isMission0Finished = MissionMainLoader.GetMissionMainRealData (0).hasFinished;
        bool isMission1Finished = MissionMainLoader.GetMissionMainRealData (1).hasFinished;
        if (isMission0Finished && !isMission1Finished && !GameDataSave.HasShowReplayTutorial)
			return true;
		
		return false;
	}
	
	ReplayMissionState curState;
	private void SetCurMissionType(ReplayMissionState state)
	{
		if (curState == state)	// already in this state
			return;

		curState = state;
		labelMainReplay.SetActiveRecursively(false);
		labelSideDescribe.SetActiveRecursively(false);

		Vector3 position = MainMissionTrans.localPosition;
		position.y = this.NormalY;
		MainMissionTrans.localPosition = position;
		
		position = SideMissionTrans.localPosition;
		position.y = this.NormalY;
		SideMissionTrans.localPosition = position;

		position = DailyMissionTrans.localPosition;
		position.y = this.NormalY;
		DailyMissionTrans.localPosition = position;

		switch(curState)
		{
		case ReplayMissionState.ShowingMainMission:
			position = MainMissionTrans.localPosition;
			position.y = this.CenterY;
			MainMissionTrans.localPosition = position;
			List<int> missionMainID =  GetMainMissionIDs();
			CreateItems(missionMainID, MissionUnlockType.Main);

			if (ShouldShowMainMissionReplay())
			{
				labelMainReplay.SetActiveRecursively(true);
				GameDataSave.HasShowReplayTutorial = true;
				UI_Manage.GetInstance().uiCommon.uiTutorial.SetTutorialShow(TutorialStep.ClickSideMission);
			}

			break;
		case ReplayMissionState.ShowingSideMission:
			position = SideMissionTrans.localPosition;
			position.y = this.CenterY;
			SideMissionTrans.localPosition = position;

			List<int> missionBranchID =  GetBranchMissionIDs();
			CreateItems(missionBranchID, MissionUnlockType.Branch);

			// 第一次只有1～2个支线任务时显示说明
            if (!GameDataSave.HasShowSideQuestDes && missionBranchID.Count>=1 && missionBranchID.Count<=2)
			{
				labelSideDescribe.SetActiveRecursively(true);
				GameDataSave.HasShowSideQuestDes = true;
			}
			break;
		case ReplayMissionState.ShowingDailyMission:
			position = DailyMissionTrans.localPosition;
			position.y = this.CenterY;
			DailyMissionTrans.localPosition = position;
			
			List<int> missionDailyID = GetDailyMissionIDs();
			CreateItems(missionDailyID, MissionUnlockType.Daily);
			break;
		}
	}

	#region Dynamic load data
	private List<int> GetMainMissionIDs()
	{
		List<int> missionIDs = new List<int>();
		// current exe
		if (GameDataSave.ReceivedCurMissionMain)
		{
			missionIDs.Add(GameDataSave.MissionMainID);
		}

		// the first unfinished one
		int firstUnfinishedMainMission = 0;
		List<int> missionKindIDs = MissionMainLoader.GetMissionKindIDs();
		for(int i=0; i<missionKindIDs.Count; i++)
		{
			if (MissionMainLoader.GetMissionMainRealData(missionKindIDs[i]).hasFinished)
			{
                firstUnfinishedMainMission = i+1;
            }
        }

		if (firstUnfinishedMainMission < missionKindIDs.Count && !missionIDs.Contains(firstUnfinishedMainMission))
			missionIDs.Add(firstUnfinishedMainMission);

		// rest
		for(int i=missionKindIDs.Count-1; i>=0; i--)
		{
			if (!missionIDs.Contains(missionKindIDs[i]) && MissionMainLoader.GetMissionMainRealData(missionKindIDs[i]).hasFinished)
				missionIDs.Add(missionKindIDs[i]);
		}
		
		return missionIDs;
	}

	private List<int> GetBranchMissionIDs()
	{
		List<int> allMissionBranchIDs = MissionBranchLoader.GetMissionBranchKindIDs();
		List<int> missionIDs = new List<int>();

		if (GameDataSave.ReceivedCurMissionBranch)
			missionIDs.Add(GameDataSave.MissionBranchID);

		if(MissionCtrl.ShouldNavMission && MissionCtrl.NavMissionType == MissionUnlockType.Branch)
			missionIDs.Add(MissionCtrl.NavMissionID);
		
		List<int> finishedBranchMissionIDs = new List<int>();
		
		// unfinished then the time order
		for(int i=allMissionBranchIDs.Count-1; i>=0; i--)
		{
			if (missionIDs.Contains(allMissionBranchIDs[i]) == false 
			    && MissionBranchLoader.IfMissionUnlock(allMissionBranchIDs[i]))
			{
				if (MissionBranchLoader.IfMissionFinished (allMissionBranchIDs [i]))
				{
					finishedBranchMissionIDs.Add (allMissionBranchIDs [i]);
				} 
				else
				{
					missionIDs.Add (allMissionBranchIDs [i]);
				}
			}
		}

		missionIDs.AddRange(finishedBranchMissionIDs);

		return missionIDs;
	}
	
	
	
	private List<int> GetDailyMissionIDs()
	{
		// 任务完成可领取 > 完全没做的任务 > 已完成的任务
		List<int> notFinished = new List<int>();
		List<int> finishedNotTaken = new List<int>();
		List<int> rewardTaken = new List<int>();

		DailyMissionRealtimeData realtime = DailyMissionLoader.GetDailyMissionRealtimeData();
		for(int i = 0; i < realtime.curMissionID.Count; i++)
		{
			if(realtime.hasReward[i] == true)
			{
				rewardTaken.Add(realtime.curMissionID[i]);
			}
			else if(DailyMissionLoader.IsDailyMissionFinished(realtime.curMissionID[i]) == true)
			{
				finishedNotTaken.Add(realtime.curMissionID[i]);
			}
			else
			{
				notFinished.Add(realtime.curMissionID[i]);
			}
		}

		List<int> missionIDs = new List<int>();
		missionIDs.AddRange(finishedNotTaken);
		missionIDs.AddRange(notFinished);
		missionIDs.AddRange(rewardTaken);

		return missionIDs;
	}

	private void CreateItems(List<int> IDs, MissionUnlockType missionUnlockType)
	{
		GameObject newItem = null;
        int currentCount = replayMissionItem.Count;

		if (currentCount < IDs.Count)
		{
			for (int i = currentCount; i < IDs.Count; i++)
			{
				newItem = Instantiate(ItemPrefab) as GameObject;
				replayMissionItem.Add(newItem.GetComponent<UI_ReplayMission_Item>());

				newItem.transform.parent = uiGrid.transform;
				newItem.transform.localPosition = Vector3.zero;
				newItem.transform.localScale = Vector3.one;
			}
		}
		else
		{
			for (int i = currentCount - 1; i > IDs.Count - 1; i--)
			{
				GameObject removeItem = replayMissionItem[i].gameObject;
				replayMissionItem.RemoveAt(i);
				DestroyImmediate(removeItem);
			}
			
		}

        for (int i=0; i<IDs.Count; i++)
        {
            replayMissionItem[i].Show (IDs[i], missionUnlockType);
        }
		
		uiGrid.Reposition();
		uiScrollView.ResetPosition();
        StartCoroutine(ScrollToFirstItem());

		if (missionUnlockType == MissionUnlockType.Branch && IDs.Count == 0)
		{
			labelSideNoMission.SetActiveRecursively(true);
		}
		else
		{
			labelSideNoMission.SetActiveRecursively(false);
		}
	}
	

	
	IEnumerator ScrollToFirstItem()
	{
		yield return null;
		uiScrollView.ResetPosition();
		
		if (replayMissionItem.Count <= 2 && replayMissionItem.Count > 0)
		{
			uiScrollView.ShouldRestrictWithinBounds = false;
		}
		else
		{
			uiScrollView.ShouldRestrictWithinBounds = true;
		}
		
		uiScrollView.onDragFinished = this.OnDragFinished;
		if (replayMissionItem.Count > 0)
		{
			localPosition =  uiScrollView.transform.localPosition; 
		}
	}
	
	private Vector3 localPosition;
	public void OnDragFinished()
	{
		if (replayMissionItem.Count <= 2 && replayMissionItem.Count > 0 && 
			uiScrollView.shouldMoveVertically == false && uiScrollView.dragEffect == UIScrollView.DragEffect.MomentumAndSpring)
		{
			SpringPanel sp = SpringPanel.Begin(uiScrollView.GetComponent<UIPanel>().gameObject, localPosition, 13f);
			sp.strength = 8f;
		}
	}
	#endregion

	#region event response
	void ButtonOnClicked(GameObject button)
	{	
		if (button == buttonBack.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_close, 1);
			UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_ReplayMission_Hide, null);
			
			// update Mission Button Scale
			UI_Manage.GetInstance().uiPlayingUICreator.CheckButtonMissionScale();
		}
		else if (button == buttonMainMission.gameObject)
		{	
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1);
			SetCurMissionType(ReplayMissionState.ShowingMainMission);
		}
		else if (button == buttonSideMission.gameObject)
		{	
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1);
			SetCurMissionType(ReplayMissionState.ShowingSideMission);
		}
		else if (button == buttonDailyMission.gameObject)
		{	
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1);
			SetCurMissionType(ReplayMissionState.ShowingDailyMission);
		}
	}
	#endregion
	
	public void UpdateState()
	{
		if (gameObject.active == false)
		{
			return;
		}
		
		for (int i=0; i<replayMissionItem.Count; i++)
		{
			replayMissionItem[i].UpdateState();
		}
	}
}
