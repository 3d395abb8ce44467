/*
 * Defines the parameter object for the mission-related UI and the parent window that routes it.
 * Show takes a UIMissionRelatePara, deactivates the whole hierarchy except the root, and
 * SetCurrentWindow activates the accept, success, failed or give-up child according to showWhich.
 * Children receive the same uiPara object, which they may keep or copy. Escape and common-button
 * input go to the current child or to the store, and RetryMission and GiveUpMission let the
 * give-up window drive the failed child.
 */
using UnityEngine;

public class UIMissionRelatePara
{
	/// <summary>
	/// 记录显示的是哪个窗口
	/// </summary>
	public MissionRelateWindows showWhich;

	/// <summary>
	/// 记录是从哪个界面展示的任务首页，战斗中？商店？主标题？
	/// </summary>
	public UIWindows whichCallMe;

	/// <summary>
	/// 用于任务接任务时候显示任务信息
	/// </summary>
	public MissionUnlockType missionType;

	/// <summary>
	/// 用于任务接任务时候显示任务信息
	/// </summary>
	public int missionID;

	/// <summary>
	/// 判断否从商店退出前往此窗口的标记
	/// </summary>
	public bool IsShopCallMe;


	public UIMissionRelatePara ()
	{
	}

	/// <summary>
	/// UI_MissionFailed uses this copy so the parent's later writes don't reach it; a null copy
	/// throws NullReferenceException.
	/// </summary>
	public UIMissionRelatePara (UIMissionRelatePara copy)
	{
		showWhich = copy.showWhich;
		whichCallMe = copy.whichCallMe;
		missionType = copy.missionType;
		missionID = copy.missionID;
		IsShopCallMe = copy.IsShopCallMe;
	}

	/// <summary>
	/// IsShopCallMe stays false; the mission defaults to main mission 0.
	/// </summary>
	public UIMissionRelatePara (MissionRelateWindows _windows, UIWindows _whichCall, MissionUnlockType _missionType = MissionUnlockType.Main, int _missionID = 0)
	{
		showWhich = _windows;
		whichCallMe = _whichCall;
		missionType = _missionType;
		missionID = _missionID;
	}
}

public class UI_MissionRelate : MonoInstance<UI_MissionRelate>, UIBase {
	/// <summary>
	/// 显示任务成功窗口
	/// </summary>
	public UI_MissionSuccess uiMSuccess;

	/// <summary>
	/// 显示任务失败窗口
	/// </summary>
	public UI_MissionFailed uiMFailed;

	/// <summary>
	/// 显示任务接任务窗口
	/// </summary>
	public UI_MissionAccept uiMAccept;

	/// <summary>
	/// 显示任务放弃窗口
	/// </summary>
	public UI_MissionGiveUp uiMGiveUp;

	/// <summary>
	/// 传参信息类
	/// </summary>
	[HideInInspector]	//由Show()赋值
	public UIMissionRelatePara uiPara = new UIMissionRelatePara ();

	private bool hasSetScale;

	/// <summary>
	/// param must be a UIMissionRelatePara: another type throws on the cast, and null throws in
	/// SetCurrentWindow.
	/// </summary>
	public void Show (object param)
	{
		Debug.Log ("+++ UI_MissionRelate.Show()");
		if (!hasSetScale) {
			transform.localScale = Vector3.one;
			hasSetScale = true;
		}
		uiPara = (UIMissionRelatePara)param;
		// Beyond the existing note, this leaves every child inactive, so only the child that
		// SetCurrentWindow shows becomes active.
		gameObject.SetActiveRecursively (false);	// force active = true to avoid anmimation uncorrect work
		gameObject.active = true;
		SetCurrentWindow (uiPara.showWhich, uiPara.whichCallMe);
	}

	/// <summary>
	/// Writes the window and caller into uiPara before dispatching, so KeyEscapeClicked follows the
	/// newest child. The previous child is not hidden here, and both failed variants go to
	/// uiMFailed.
	/// </summary>
	public void SetCurrentWindow (MissionRelateWindows window, UIWindows whichCallMe)
	{
		uiPara.showWhich = window;
		uiPara.whichCallMe = whichCallMe;

		switch (uiPara.showWhich) {
		case MissionRelateWindows.MissionAccept:
			uiMAccept.Show (this, uiPara.missionType, uiPara.missionID);
			break;
		case MissionRelateWindows.MissionSuccess:
			uiMSuccess.Show (this);
			break;
		case MissionRelateWindows.MissionFailed_Retry: 
		case MissionRelateWindows.MissionFailed_RetryContinue: 
			uiMFailed.Show (this, window, uiPara);
			break;
		case MissionRelateWindows.MissionGiveUp:
			uiMGiveUp.Show (this, whichCallMe);
			break;
		}
	}

	/// <summary>
	/// param is ignored.
	/// </summary>
	public void Hide (object param)
	{
		gameObject.SetActiveRecursively (false);
	}

	/// <summary>
	/// Covers the accept, success and failed children; the give-up child toggles its own buttons in
	/// Show and Hide.
	/// </summary>
	public void EnableButtons ()
	{
		uiMAccept.EnableButtons ();
		uiMSuccess.EnableButtons ();
		uiMFailed.EnableButtons ();
	}

	public void DisableButtons ()
	{
		uiMAccept.DisableButtons ();
		uiMSuccess.DisableButtons ();
		uiMFailed.DisableButtons ();
	}

	/// <summary>
	/// Ignored while inactive; routes by the window last set in uiPara.
	/// </summary>
	public void KeyEscapeClicked ()
	{
		if (gameObject.active) {
			switch (uiPara.showWhich) {
			case MissionRelateWindows.MissionAccept:
				uiMAccept.KeyEscapeClicked ();
				break;
			case MissionRelateWindows.MissionSuccess:
				uiMSuccess.KeyEscapeClicked ();
				break;
			case MissionRelateWindows.MissionFailed_Retry:
			case MissionRelateWindows.MissionFailed_RetryContinue:
				uiMFailed.KeyEscapeClicked ();
				break;
			case MissionRelateWindows.MissionGiveUp:
				uiMGiveUp.KeyEscapeClicked ();
				break;
			}
		}
	}

	public void CommonButtonClicked (UICommonButtons button)
	{
		switch (button) {
		case UICommonButtons.GemAdd:
			UI_Manage.GetInstance ().HandleMessage (UI_Manage_Message.UMM_Store_Show, new StoreParam (PriceType.Gem, UIWindows.MissionRelateUI));
			break;
		case UICommonButtons.GoldAdd:
			UI_Manage.GetInstance ().HandleMessage (UI_Manage_Message.UMM_Store_Show, new StoreParam (PriceType.Gold, UIWindows.MissionRelateUI));
			break;
		}
	}

	/// <summary>
	/// Called by UI_MissionGiveUp when it was opened from the failed window; the failed child does
	/// the work before the delayed ad request.
	/// </summary>
	public void RetryMission ()
	{
		uiMFailed.RetryMission ();
		AdVedioCallBack.Instance.ShowDelayFullScreen ("18");
	}

	public void GiveUpMission ()
	{
		uiMFailed.GiveUpMission ();
		AdVedioCallBack.Instance.ShowDelayFullScreen ("18");
	}

	public void OnEnable ()
	{
		Debug.Log ("+++ UI_MissionRelate.OnEnable()");
	}
}
