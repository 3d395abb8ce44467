/*
 * Runs a pop-up for one VIP level's daily gift. Show fills the labels from that level's table row
 * and plays the entrance animation. The get button grants the row's gold and gems, records today's
 * server day, refreshes the money bar and closes with the exit animation. Once the exit finishes,
 * or on an immediate hide, the object is deactivated, and the VIP window is asked to refresh if
 * one exists.
 */
using UnityEngine;

/// <summary>
/// VIP 每日礼包的弹框：显示某一级的礼包，领取按钮发礼包并记下领取那天（服务器时间）。
/// </summary>
public class UI_Shop_VipGet : MonoBehaviour
{
    public UI_AnimationCtrl uiAnimationCtrl;
    public UIButton buttonGet;
    public UILabel lLevel;
    public UILabel lGold;
    public UILabel lGem;
    // 显示的是哪一级的礼包
    private int level;

    void Start()
    {
        UIEventListener.Get(buttonGet.gameObject).onClick = ButtonOnClicked;
    }

    public void Show(int level)
    {
        this.level = level;
        gameObject.SetActiveRecursively(true);

        VipDailyBonusOriData data = VipDailyBonusLoader.GetVipDailyBonusOriData(level);
        lLevel.text = "VIP " + level;
        lGold.text = data.gift_gold.ToString();
        lGem.text = data.gift_gem.ToString();

        // There is no entrance callback. The exit callback deactivates the pop-up.
        uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale, null, AnimationOutFinished);
    }

    /// <summary>
    /// immediately 为 true 时不播出场动画，直接关掉。
    /// </summary>
    public void Hide(bool immediately)
    {
        if (immediately)
        {
            // Skips the animation controller entirely and deactivates the pop-up at once.
            AnimationOutFinished();
        }
        else
        {
            uiAnimationCtrl.Hide();
        }
    }

    public void AnimationOutFinished()
    {
        gameObject.SetActiveRecursively(false);
    }

    private void ButtonOnClicked(GameObject button)
    {
        if (button == buttonGet.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);

            // Reads the row again for the level that Show recorded, so the amounts granted match
            // the amounts displayed.
            VipDailyBonusOriData data = VipDailyBonusLoader.GetVipDailyBonusOriData(level);
            GameDataSave.AddGold(data.gift_gold);
            GameDataSave.AddGem(data.gift_gem);
            GameDataSave.VipRewardDay = MathfVec.GetServeDayTime();
            // The shared bar is not refreshed on its own after the gold and gems are added, so it
            // is updated here.
            UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();

            Hide(false);
            // 今天领过了，VIP 窗口的礼物按钮跟着变灰
            if (MonoInstance<UI_VipWindow>.instance != null)
            {
                MonoInstance<UI_VipWindow>.instance.UpdateState();
            }
        }
    }
}
