/*
 * VIP window showing the current VIP level, the progress toward the next level and a daily gift
 * button. Show pauses time, records the native day of this visit, registers the escape handler and
 * plays the opening animation. Hide undoes those steps and starts the closing animation; the
 * callback given in Show deactivates the window. UpdateState refreshes the level panels and then,
 * through UpdateGiftButton, decides whether the gift can be claimed. Clicking the gift then opens
 * the reward panel for the stored level, or, without server time, asks for a resync and shows a
 * network hint.
 */
using UnityEngine;

public class UI_VipWindow : MonoInstance<UI_VipWindow>, UIBase {
    public UI_AnimationCtrl uiAnimationCtrl;
    public UI_Shop_VipGet uiShopVipGet;
    public UIButton buttonBack;
    public UIButton btGift;
    // 以下是升级Vip划分级别的面板
    // 当前等级
    public UILabel lCurLevel;
    public UILabel lCurLevelDescribe;
    // 下一个等级
    public GameObject objectNextLevel;
    public GameObject objectNextLevelDescribe;
    public UILabel lNextLevel;
    public UILabel lNextLevelDescribe;
    // 进度条
    public GameObject objectProgress;
    public UISprite sProgress;
    public UILabel lProgress;
    // 礼物按钮
    public TweenPosition giftTweenPosition;
    public TweenRotation giftTweenRotation;
    public UISprite sBtGift;
    // 当前的Vip等级
    private int curVipLevel;
    // 开关礼物按钮
    private bool CanRewardGift;

    // Use this for initialization
    void Start () {
        UIEventListener.Get(buttonBack.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(btGift.gameObject).onClick = ButtonOnClicked;
    }

    public void Show(object param)
    {
        Adunion4Unity.Instance.HiddenVideoIcon();
        gameObject.SetActiveRecursively(true);
        // #.##写入最后一次显示界面的时间(Native)
        GameDataSave.LastShowVipDayTime = MathfVec.GetNativeDayTime();
        GameCtrl.SetTimeScale(0);
        // The reward panel starts closed each time the window opens.
        uiShopVipGet.Hide(true);

        EnableButtons();

        UpdateState();

        // Paired with the pop in Hide; each Show pushes once, so each Show needs one Hide.
        UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);

        // AnimationOutFinished is passed here as the callback. Hide only starts the closing
        // animation, and this method is the only place in the class that deactivates the window.
        uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale, null, AnimationOutFinished);
    }

    public void Hide(object param)
    {
        if (Adunion4Unity.needVideoIcon)
        {
            Adunion4Unity.Instance.ShowVideoIcon();
        }
        GameCtrl.RecoverTimeScale();

        uiAnimationCtrl.Hide();

        UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);
    }

    public void AnimationOutFinished()
    {
        gameObject.SetActiveRecursively(false);
    }
    
    public void EnableButtons()
    {
        buttonBack.isEnabled = true;
        btGift.isEnabled = true;
    }
    
    public void DisableButtons()
    {
        buttonBack.isEnabled = false;
        btGift.isEnabled = false;
    }

    public void KeyEscapeClicked()
    {
        if (buttonBack.gameObject.active)
        {
            ButtonOnClicked(buttonBack.gameObject);
        }
    }
    
    private void ButtonOnClicked(GameObject button)
    {
        if (button == buttonBack.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_close);

            Hide(null);
        }
        else if (button == btGift.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);

            if (!CanRewardGift)
            {
                // Without server time the click triggers a resync and shows the network hint. When
                // server time is ready, the gift is simply not available and nothing more happens.
                if (!MathfVec.ServeTimeReady())
                {
                    AndroidUnityInteract.ResetServeTime();
                    UI_Manage.GetInstance().uiCommon.uiWordHints.PlayDisappearAni(MyString.NeedNetwork);
                }
            }
            else
            {
                uiShopVipGet.Show(curVipLevel);
            }
        }
    }

    public void UpdateState()
    {
        // 为了保持数值的一致性，进入商店或者Vip等级变化界面的时候，进行属性更新
        if (GameCtrl.GetInstance() != null)
        {
            GameCtrl.GetInstance().UpdatePlayerProperty();
            UI_Manage.GetInstance().uiShopCreator.UpdateVipDefence();
        }
        
        // 显示
        int vipLevel = VipDailyBonusLoader.GetVipLevel();
        curVipLevel = vipLevel;

        // 当前达到最高级
        bool curLevelIsMaxLevel = VipDailyBonusLoader.IsCurLevelIsMaxLevel(vipLevel);
        if (curLevelIsMaxLevel)
        {
            // 开启
            objectProgress.SetActiveRecursively(true);
            objectNextLevel.SetActiveRecursively(false);
            objectNextLevelDescribe.SetActiveRecursively(false);

            sProgress.fillAmount = 1;
            lProgress.text = "MAX";

            lCurLevel.text = vipLevel.ToString();
            lCurLevelDescribe.text = VipDailyBonusLoader.GetCurLevelDescribe(vipLevel);
        }
        else
        {
            // 开启
            objectProgress.SetActiveRecursively(true);
            objectNextLevel.SetActiveRecursively(true);
            objectNextLevelDescribe.SetActiveRecursively(true);

            lCurLevel.text = vipLevel.ToString();
            lNextLevel.text = (vipLevel + 1).ToString();

            int curPoints = VipDailyBonusLoader.GetVipPoints();
            int nextLevelNeedPoints = VipDailyBonusLoader.GetCurLevelNeedPoints(vipLevel + 1);
            // Fill is the ratio of points to the next level's requirement. For example, 300 of
            // 1000 gives 0.3 and the text "300/1000".
            sProgress.fillAmount = (float)curPoints / (float)nextLevelNeedPoints;
            lProgress.text = curPoints.ToString() + "/" + nextLevelNeedPoints.ToString();

            lCurLevelDescribe.text = VipDailyBonusLoader.GetCurLevelDescribe(vipLevel);
            lNextLevelDescribe.text = VipDailyBonusLoader.GetCurLevelDescribe(vipLevel + 1);
        }

        // Runs after curVipLevel is set, so the gift state agrees with the level a click will
        // claim.
        UpdateGiftButton(vipLevel);
    }
    
    private void UpdateGiftButton(int vipLevel)
    {
        // 网络判断
        if (!MathfVec.ServeTimeReady())
        {
            SetCanRewardGift(false);
            return;
        }
        // 天天判断
        if (GameDataSave.VipRewardDay == MathfVec.GetServeDayTime())
        {
            SetCanRewardGift(false);
            return;
        }
        // Vip等级判断
        if (VipDailyBonusLoader.HaveReward(vipLevel))
        {
            SetCanRewardGift(true);
        }
        else
        {
            SetCanRewardGift(false);
        }
    }

    private void SetCanRewardGift(bool canReward)
    {
        CanRewardGift = canReward;
        if (canReward)
        {
            btGift.normalSprite = "BT_giftBox1";
            sBtGift.spriteName = "BT_giftBox1";

            giftTweenPosition.enabled = true;
            giftTweenRotation.enabled = true;

            // Each tween is played forward and then reset to its beginning, so the animation
            // restarts from the start every time the gift becomes available.
            giftTweenPosition.PlayForward();
            giftTweenPosition.ResetToBeginning();

            giftTweenRotation.PlayForward();
            giftTweenRotation.ResetToBeginning();
        }
        else
        {
            btGift.normalSprite = "BT_giftBox2";
            sBtGift.spriteName = "BT_giftBox2";

            // Disabling the tweens stops the animation where it is.
            giftTweenPosition.enabled = false;
            giftTweenRotation.enabled = false;
        }
    }
}
