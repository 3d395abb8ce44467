/*
 * Implements the bet-entry panel of the shooting practice, where the player steps a stake up or
 * down and then either backs out or pays it to start. Show resets the stake to initBet and
 * refreshes its labels. Add and Sub move the stake in steps of addNum, clamped to minBet..maxBet.
 * Accept checks the balance and opens the store through the parent when funds fall short.
 * Otherwise it deducts the stake, locks every panel's buttons and asks GameCtrl to start.
 * GetBetType and GetBetNumber let the parent and the result panel read the stake afterwards.
 */
using UnityEngine;

public class UI_ShootPracticeEnter : MonoBehaviour
{
    public UI_AnimationCtrl uiAnimationCtrl;
    /// <summary>
    /// Set in Show, which must run before any button handler or AcceptShootGame uses it.
    /// </summary>
    private UI_ShootPractice uiShootPractice;

    public UIButton buttonBack;
    public UIButton buttonAccept;
    public UIButton buttonSub;
    public UIButton buttonAdd;

    public UILabel lBetNum;
    public UISprite sBetType;

    private bool buttonEnable = true;
    [HideInInspector]
    private PriceType priceType = PriceType.Gold;
    [HideInInspector]
    private int initBet = 50;
    [HideInInspector]
    private int minBet = 50;
    [HideInInspector]
    private int maxBet = 500;
    [HideInInspector]
    private int addNum = 50;
    /// <summary>
    /// Current stake, held between minBet and maxBet by the clamps in ButtonOnClicked.
    /// </summary>
    private int curBet = 50;
    // Use this for initialization
    void Start()
    {
        // All four buttons share one handler, which tells them apart by comparing GameObjects.
        UIEventListener.Get(buttonBack.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonAccept.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonSub.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonAdd.gameObject).onClick = ButtonOnClicked;
    }


    // Update is called once per frame
    void Update()
    {
        if (!buttonEnable)
            return;
    }

    public void Show(UI_ShootPractice _uiSP)
    {
        GameCtrl.SetTimeScale(0);
        uiShootPractice = _uiSP;
        gameObject.SetActiveRecursively(true);
                
        // Every Show starts again from initBet, so a retry does not keep the previous stake.
        curBet = initBet;
        UpdateBet();

        EnableButtons();

        // Hide only asks the controller for its exit; AnimationOutFinished, given here as the
        // controller's callback, is what deactivates the panel.
        uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale, null,
                                AnimationOutFinished);
    }

    public void Hide(object param)
    {
        uiAnimationCtrl.Hide(false);
    }

    public void AnimationOutFinished()
    {
        gameObject.SetActiveRecursively(false);
    }

    public void EnableButtons()
    {
        buttonEnable = true;
        buttonBack.isEnabled = true;
        buttonAccept.isEnabled = true;
        buttonSub.isEnabled = true;
        buttonAdd.isEnabled = true;
    }

    public void DisableButtons()
    {
        buttonEnable = false;
        buttonBack.isEnabled = false;
        buttonAccept.isEnabled = false;
        buttonSub.isEnabled = false;
        buttonAdd.isEnabled = false;
    }

    public void KeyEscapeClicked()
    {
        // Escape acts like Back, but only while the Back button's object is active.
        if (buttonBack.gameObject.active)
            ButtonOnClicked(buttonBack.gameObject);
    }

    void ButtonOnClicked(GameObject button)
    {
        if (button == buttonBack.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_close,
                                                        1.0f);
            // Closes the whole practice screen through UI_Manage and hides the currency bar. If
            // PlayingUI opened the screen, that window gets its common bar and buttons back before
            // GameCtrl leaves the mini-game.
            UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_ShootPractice_Hide,
                                                    null);
            UI_Manage.GetInstance().uiCommon.Hide(UICommonType.Coin_Gem);

            switch (uiShootPractice.uiPara.whichCallMe)
            {
                case UIWindows.PlayingUI:
                    UI_Manage.GetInstance().uiPlayingUICreator.ShowUICommon();
                    UI_Manage.GetInstance().uiPlayingUICreator.EnableButtons();
                    break;
            }

            GameCtrl.GetInstance().SpGameOverLeave();
        }
        else if (button == buttonAccept.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal,
                                                        1.0f);
            AcceptShootGame();
        }
        else if (button == buttonAdd.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal,
                                                        1.0f);
            // E.g. 500 + 50 clamps back to 500.
            curBet = Mathf.Clamp(curBet + addNum, minBet, maxBet);
            UpdateBet();
        }
        else if (button == buttonSub.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal,
                                                        1.0f);
            // At 50, 50 - 50 gives 0, which the clamp raises back to 50.
            curBet = Mathf.Clamp(curBet - addNum, minBet, maxBet);
            UpdateBet();
        }
    }

    /// <summary>
    /// Shows the icon for priceType next to the stake number.
    /// </summary>
    public void UpdateBet()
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

    void AcceptShootGame()
    {
        // A short balance opens that currency's store and returns with nothing deducted, e.g. 40
        // gold against a 50 bet opens the gold store; the stake is taken only once the balance
        // covers it.
        int myMoney = 0;
        switch (priceType)
        {
            case PriceType.Gem:
                myMoney = GameDataSave.Gem;                
                if (myMoney < curBet)
                {
                    uiShootPractice.CommonButtonClicked(UICommonButtons.GemAdd);
                    return;
                }
                GameDataSave.AddGem(-curBet);
                break;
            case PriceType.Gold:
                myMoney = GameDataSave.Gold; 
                if (myMoney < curBet)
                {
                    uiShootPractice.CommonButtonClicked(UICommonButtons.GoldAdd);
                    return;
                }
                GameDataSave.AddGold(-curBet);
                break;
        }
        // Locks the buttons on all three panels before the game starts, and refreshes the money
        // display to show the deducted balance.
        uiShootPractice.DisableButtons();
        UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();
        GameCtrl.GetInstance().AcceptShootGame();
		AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.shoot_game_play, 1);
    }

    public int GetBetNumber()
    {
        return curBet;
    }

    public PriceType GetBetType()
    {
        return priceType;
    }
}
