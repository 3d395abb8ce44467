/*
 * Insurance offer shown during a round. It costs half the stake, in the stake's currency. On the
 * first Show ever, it also opens the hints popup and records that in saved data. Yes charges the
 * cost, refreshes the money bar and sends InsuranceYes to the player controller. If funds are
 * short, it opens the matching top-up through uiPlaying.uiTwentyOne and sends nothing. No sends
 * InsuranceNo and charges nothing.
 */
using UnityEngine;

public class UI_TwentyOneInsurance : MonoBehaviour {

    private UI_TwentyOnePlaying uiPlaying;
    public UI_TwentyOneInsuranceHints uiInsuranceHints;

    public UIButton buttonYes;
    public UIButton buttonNo;

    public UILabel lCost;
    public UISprite sCostType;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(buttonYes.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonNo.gameObject).onClick = ButtonOnClicked;
    }

    public void Show(UI_TwentyOnePlaying _uiPlaying)
    {
        uiPlaying = _uiPlaying;
        gameObject.SetActiveRecursively(true);
        EnableButtons();

        UpdateCost();

        if (!GameDataSave.Has21InsuranceHints)
        {
            // The flag is set before the popup opens, so the hints appear once even if this panel
            // reopens.
            GameDataSave.Has21InsuranceHints = true;
            uiInsuranceHints.Show();
        }
        else
        {
            // Hide(true) only deactivates the popup. It does not touch time scale or the escape
            // stack.
            uiInsuranceHints.Hide(true);
        }
    }

    public void Hide(object param)
    {
        gameObject.SetActiveRecursively(false);
    }

    public void EnableButtons()
    {
        buttonYes.isEnabled = true;
        buttonNo.isEnabled = true;
    }

    public void DisableButtons()
    {
        buttonYes.isEnabled = false;
        buttonNo.isEnabled = false;
    }

    private void ButtonOnClicked(GameObject button)
    {
        if (button == buttonYes.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);

            ClickedInsuranceYes();
        }
        else if (button == buttonNo.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);

            MessageDispatcher.Instance.DispatchMsg(-1, GameCtrl.GetInstance().m_pCtrlPlayer.ID(), FSMMessageType.MyCtrl_TwentyOneInsuranceNo);
        }
    }

    private void ClickedInsuranceYes()
    {
        int hasStorage = 0;
        // Integer division, so a stake of 150 costs 75 and a stake of 75 costs 37. UpdateCost uses
        // the same formula, so the price shown equals the price charged.
        int needStorage = TwentyOneCtrl.BetNumber / 2;

        // Deduct money
        switch (uiPlaying.GetBetType())
        {
            case PriceType.Gem:
                {
                    hasStorage = GameDataSave.Gem;

                    if (hasStorage < needStorage)
                    {
                        uiPlaying.uiTwentyOne.CommonButtonClicked(UICommonButtons.GemAdd);

                        // Returns without a message, so the panel stays open after the top-up
                        // screen opens.
                        return;
                    }
                    GameDataSave.AddGem(-needStorage);
                }
                break;

            case PriceType.Gold:
                {
                    hasStorage = GameDataSave.Gold;

                    if (hasStorage < needStorage)
                    {
                        uiPlaying.uiTwentyOne.CommonButtonClicked(UICommonButtons.GoldAdd);

                        return;
                    }
                    GameDataSave.AddGold(-needStorage);
                }
                break;
        }

        // Update message
        UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();

        MessageDispatcher.Instance.DispatchMsg(-1, GameCtrl.GetInstance().m_pCtrlPlayer.ID(), FSMMessageType.MyCtrl_TwentyOneInsuranceYes);
    }

    private void UpdateCost()
    {
        lCost.text = (TwentyOneCtrl.BetNumber / 2).ToString();

        switch (uiPlaying.GetBetType())
        {
            case PriceType.Gem:
                {
                    sCostType.spriteName = MyString.CommonGemName;
                } break;

            case PriceType.Gold:
                {
                    sCostType.spriteName = MyString.CommonGoldName;
                } break;
        }
    }
}
