/*
 * Hosts the quick-draw mini-game's three screens (bet entry, shooting, results) under one root and
 * shows one of them at a time, chosen by a UIQrPara. Show pauses game time, registers the escape
 * handler and activates the chosen child. Hide restores time, removes the handler and tears down
 * the screens according to which one was current. The remaining methods are thin forwards that the
 * game controllers call to read the bet, play round and hit hints, and drive the shooting screen's
 * aim marker and joystick.
 */
using UnityEngine;

// 窗口类型
public enum QuickDrawWindows
{
	Ready2Enter = 0,
	Shooting,
	GameOver,
}

// 界面切换参数
public class UIQrPara
{
	public QuickDrawWindows showWhich;
	/// <summary>
	/// Only the GameOver path reads this. The bet screen's back button uses it to restore
	/// PlayingUI.
	/// </summary>
	public UIWindows		whichCallMe;		// 显示时由谁调用，只有由GameOver时需要
	public UIQrPara ()
	{}
	public UIQrPara (QuickDrawWindows _windows, UIWindows _whichCall)
	{
		showWhich = _windows;
		whichCallMe = _whichCall;
	}
}

// 快速射击小游戏界面控件
public class UI_QuickDraw : MonoInstance<UI_QuickDraw>,UIBase
{
	public  UI_QuickDrawEnter 						uiQdReady;
	public  UI_QuickDrawShooting 					uiQdShooting;
	public  UI_QuickDrawGameOver 					uiQdGameOver;

	[HideInInspector]
	public UIQrPara									uiPara = new UIQrPara();

	public	UI_WordsHintAlpha						uiRounding;		// "第ｘ回"
	public 	UI_WordsHintAlpha						uiFire;			// "开火开火"
	public	UI_WordsHintAlpha						uiReady;		// "guard the end！"
	public  UI_WordsHintAlpha						uiTouchResult;	// "成功/失败"
	public	UI_WordsHintAlpha						uiShootMiss;

	bool 		buttonEnable = true;

	private bool hasSetScale = false;
	
	private void Update ()
	{
		if (!buttonEnable)
		{
			return;
		}	
	}

	public void Show (object param)
	{
		// The root scale is forced to one on the first Show only.
		if (!this.hasSetScale)
		{
			this.transform.localScale = Vector3.one;
			this.hasSetScale = true;
		}
		
		// 时间暂停
		GameCtrl.SetTimeScale (0);

		// param must be a UIQrPara, or the cast throws.
		uiPara    	= (UIQrPara) param;

		// Deactivates the whole tree and then reactivates only the root, so that only the child
		// whose Show runs below becomes visible.
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;
		
		SetCurrentWindow (uiPara.showWhich, uiPara.whichCallMe);

		// Paired with the pop in Hide. Both must run exactly once per open/close so the escape
		// handler stack stays balanced.
		UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);
	}

	public void SetCurrentWindow (QuickDrawWindows window, UIWindows whichCallMe)
	{
		uiPara.showWhich = window;
		uiPara.whichCallMe = whichCallMe;
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;

		switch (uiPara.showWhich)
		{
			case QuickDrawWindows.Ready2Enter:
				// The coin/gem bar is only shown on the bet screen. Its add buttons route to
				// CommonButtonClicked.
				UI_Manage.GetInstance().uiCommon.Show(UICommonType.Coin_Gem, CommonButtonClicked);
				uiQdReady.Show (this);
				break;
			case QuickDrawWindows.Shooting:
				uiQdShooting.Show (this);
				break;
			case QuickDrawWindows.GameOver:
				uiQdGameOver.Show (this);
				break;
		}
	}
	
	// 一般隐藏时调用，与之对应的Panel字面意义相同
	public void Hide (object param)
	{
		// 回复时间
		GameCtrl.SetTimeScale (1);
		UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);
		
		switch (uiPara.showWhich)
		{
			case QuickDrawWindows.Ready2Enter:
				// From the bet screen, Hide animates it out when it is visible and otherwise shuts
				// the root down immediately. The other two screens are force-closed.
				if (uiQdReady.gameObject.active)
				{
					uiQdReady.Hide (false);
				}
				else
				{
					gameObject.SetActiveRecursively(false);	
				}
				if (uiQdGameOver.gameObject.active)
				{
					uiQdGameOver.Hide (true);	
				}
				if (uiQdShooting.gameObject.active)
				{
					uiQdShooting.Hide ();
				}
				break;
			case QuickDrawWindows.Shooting:
				gameObject.SetActiveRecursively(false);
				break;
			case QuickDrawWindows.GameOver:
				// From results, an active results screen is closed without animation and the bet
				// screen is force-closed as well.
				if (uiQdGameOver.gameObject.active)
				{
					uiQdGameOver.Hide (true);	
				}
				else
				{
					gameObject.SetActiveRecursively(false);
				}
				if (uiQdReady.gameObject.active)
				{
					uiQdReady.Hide (true);	
				}
				if (uiQdShooting.gameObject.active)
				{
					uiQdShooting.Hide ();
				}
				break;
		}
	}

	public void EnableButtons ()
	{
		buttonEnable = true;
		uiQdReady.EnableButtons();
		uiQdShooting.EnableButtons();
		uiQdGameOver.EnableButtons();
	}
	public void DisableButtons ()
	{
		buttonEnable = false;
		uiQdReady.DisableButtons();
		uiQdShooting.DisableButtons();
		uiQdGameOver.DisableButtons();
	}
	
	public void KeyEscapeClicked ()
	{
		if (gameObject.active)
		{
			switch (uiPara.showWhich)
			{
			case QuickDrawWindows.Ready2Enter:
				uiQdReady.KeyEscapeClicked();
				break;
			case QuickDrawWindows.Shooting:
				uiQdShooting.KeyEscapeClicked();
				break;
			case QuickDrawWindows.GameOver:
				uiQdGameOver.KeyEscapeClicked();
				break;
			}
		}
	}

	// 金币按钮点击回调函数
	public void CommonButtonClicked (UICommonButtons button)
	{
		switch (button)
		{
		case UICommonButtons.GemAdd:
			// Both add buttons open the store with QuickDrawUI as the caller, so the store can
			// return here.
			UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show, new StoreParam(PriceType.Gem, UIWindows.QuickDrawUI));
			break;
		case UICommonButtons.GoldAdd:
			UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show, new StoreParam(PriceType.Gold, UIWindows.QuickDrawUI));
			break;	
		}
	}
	
	// GameCtrl调用，用于获取投注信息
	public PriceType GetBetType ()
	{
		return uiQdReady.GetBetType();	
	}
	public int GetBetNumber ()
	{
		return uiQdReady.GetBetNumber();	
	}
	
	public void ShowShootingRound ()
	{
		// Example: currentRound 3 shows "Round 3" for one second.
		string content = "Round " + QuickDrawCtrl.currentRound.ToString();
		uiRounding.PlayAppearAni(content, 1.0f);
	}					// "第ｘ回"
	public void UpdateShowingState ()					// 更新滑杆与时间
	{
		uiQdShooting.UpdateShowingState();
	}
	public void ShowShootingFire ()						// "开火开火"
	{
		uiFire.PlayAppearAni(0.8f);
	}
	public void ShowReady ()						// "guard the end！"
	{
		uiReady.PlayAppearAni(0.5f);
	}
	public void ShowShootingSuccess ()					// "成功"
	{
		uiTouchResult.PlayAppearAni("Success", 1.0f);	
	}
	public void ShowShootingFailed ()					// ”失败“
	{
		uiTouchResult.PlayAppearAni("Fail", 1.0f);	
	}
	public void ShowShootMiss ()						// "MISS"
	{
		uiShootMiss.PlayAppearAni(1.5f);	
	}
	
	public void SetCanShootUiActive (bool enable)
	{
		uiQdShooting.SetCanShootUiActive(enable);	
	}
	public void SetCanShootUiTarget (Transform target, Camera uiCamera,  Camera mainCamera)
	{
		uiQdShooting.SetCanShootUiTarget (target, uiCamera, mainCamera);	
	}
	public void SetCanShootUiCanShoot (bool canShoot)
	{
		uiQdShooting.SetCanShootUiCanShoot (canShoot);	
	}	
	
	public void SetMyJoystickEnable (bool enable)
	{
		uiQdShooting.SetMyJoystickEnable (enable);
	}
}
