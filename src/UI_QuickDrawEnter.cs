/*
 * Lets the player choose a gold or gem stake before a quick-draw game and starts the game once the
 * stake has been paid. Each Show resets the stake to initBet. The + and - buttons move it by
 * addNum, clamped to the minBet–maxBet range. Accept checks the balance, deducts the stake and
 * hands control to GameCtrl, which reads the stake back through GetBetNumber and GetBetType. Back
 * closes the whole mini-game.
 */
using UnityEngine;

public class UI_QuickDrawEnter : MonoBehaviour
{
	public UI_AnimationCtrl			uiAnimationCtrl;
	private UI_QuickDraw 			uiQuickDraw;
	
	public UIButton 				buttonBack;
	public UIButton 				buttonAccept;
	public UIButton 				buttonSub;
	public UIButton 				buttonAdd;
	
	public UILabel 					lBetNum;
	public UISprite 				sBetType;
	
	private bool 					buttonEnable = true;
	
	public PriceType	priceType = PriceType.Gold;
	public int			initBet = 100;
	public int			minBet = 50;
	public int			maxBet = 500;
	public int			addNum = 50;
	
	int					curBet = 100;
	
	private void Start ()
	{
		// All four buttons share one handler, which tells them apart by GameObject.
		UIEventListener.Get(buttonBack.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(buttonAccept.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(buttonSub.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(buttonAdd.gameObject).onClick = ButtonOnClicked;
	}

	public void Show (UI_QuickDraw _uiQuickDraw)
	{
		GameCtrl.SetTimeScale (0);
		
		uiQuickDraw	= _uiQuickDraw;
		
		gameObject.SetActiveRecursively(true);
		
		// Any stake from an earlier visit is discarded.
		curBet = initBet;
		UpdateBet ();
		
		EnableButtons();
		// The animation's finish callback deactivates this screen.
		uiAnimationCtrl.Show (UIAnimationType.Alpha_Scale, null, this.AnimationOutFinished);
	}
	
	public void Hide (bool enforce)
	{
		if (enforce)
		{
			AnimationOutFinished ();	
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
		buttonBack.isEnabled = true;
		buttonAccept.isEnabled = true;
		buttonSub.isEnabled = true;
		buttonAdd.isEnabled = true;
	}
	public void DisableButtons ()
	{
		buttonEnable = false;
		buttonBack.isEnabled = false;
		buttonAccept.isEnabled = false;
		buttonSub.isEnabled = false;
		buttonAdd.isEnabled = false;
	}
	
	public void KeyEscapeClicked ()
	{
		// Escape only acts while the back button is active, and then behaves exactly like pressing
		// it.
		if (buttonBack.gameObject.active)
		{
			ButtonOnClicked (buttonBack.gameObject);	
		}
	}
	
	private void ButtonOnClicked (GameObject button)
	{
		if (button == buttonBack.gameObject)			// 后退
		{
			AudioController.GetInstance ().PlaySound(AudioName.ui_button_close, 1.0f);
			
			// 关掉界面
			UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_QuickDraw_Hide, null);
			UI_Manage.GetInstance().uiCommon.Hide(UICommonType.Coin_Gem);
			// Only when opened from PlayingUI are that screen's common bar and buttons restored.
			switch (uiQuickDraw.uiPara.whichCallMe)
			{
			case UIWindows.PlayingUI:
				{
					UI_Manage.GetInstance().uiPlayingUICreator.ShowUICommon();
					UI_Manage.GetInstance().uiPlayingUICreator.EnableButtons();

					break;
				}
			}
			GameCtrl.GetInstance().QdGameOverLeave();
		}
		else if (button == buttonAccept.gameObject)		// 确定
		{
			AudioController.GetInstance ().PlaySound(AudioName.ui_button_normal, 1.0f);
			AcceptDrawGame ();
		}
		else if (button == buttonAdd.gameObject)		// +
		{
			AudioController.GetInstance ().PlaySound(AudioName.ui_button_normal, 1.0f);
			// Example: at 480 with step 50 the result would be 530, which is clamped to 500.
			// Subtracting below 50 stays at 50.
			curBet  = Mathf.Clamp (curBet + addNum, minBet, maxBet);
			UpdateBet ();
		}
		else if (button == buttonSub.gameObject)		// -
		{
			AudioController.GetInstance ().PlaySound(AudioName.ui_button_normal, 1.0f);
			curBet  = Mathf.Clamp (curBet - addNum, minBet, maxBet);
			UpdateBet ();
		}
	}
	
	public void UpdateBet ()
	{
		switch (priceType)
		{
			case PriceType.Gem:
				sBetType.spriteName = MyString.CommonGemName;
				break;
			case PriceType.Gold:
				sBetType.spriteName = MyString.CommonGoldName;
				break;	
		}
		lBetNum.text = curBet.ToString();
	}

	private void AcceptDrawGame ()
	{
		int	curResource = 0;
		switch (priceType)
		{
			case PriceType.Gem:
				curResource = GameDataSave.Gem;
				// On a short balance the store opens and the function returns before any deduction
				// or game start.
				if (curResource < curBet)
				{
					// 去商店
					uiQuickDraw.CommonButtonClicked(UICommonButtons.GemAdd);
					return;
				}
				else
				{
					// The stake is taken before the game starts.
					GameDataSave.AddGem(-curBet);
				}
				break;
			case PriceType.Gold:
				curResource = GameDataSave.Gold;
				if (curResource < curBet)
				{
					// 去商店
					uiQuickDraw.CommonButtonClicked	(UICommonButtons.GoldAdd);
					return;
				}
				else
				{
					GameDataSave.AddGold(-curBet);
				}
				break;
			// Any other priceType starts the game without deducting anything.
			default:
				break;
		}
		
		// Buttons stay disabled once the game starts. Show re-enables them on the next visit.
		uiQuickDraw.DisableButtons();
		UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();
		GameCtrl.GetInstance().AcceptDrawGame();

		// Records a play event per scene. Scenes not listed record nothing.
		switch (GameSceneCtrl.GetCurrentScene())
		{
			case GameScenes.NoviceVillage:
				AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.draw_gamea_play, 1);
				break;
			case GameScenes.Canyon:
				AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.draw_gameb_play, 1);
				break;
			case GameScenes.Mine:
				AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.draw_gamec_play, 1);
				break;
			default:
				break;
		
		}
		
	}
	
	// GameCtrl通过类接口获取投注额多少
	public int GetBetNumber ()
	{
		return curBet;	
	}

	public PriceType GetBetType ()
	{
		return priceType;	
	}
}
