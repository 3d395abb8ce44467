/*
 * Panel offering stand, hit and double during a round of twenty-one. Show activates the whole
 * panel and then hides the buttons the given state rules out. Stand and hit only forward a message
 * to the controlled player's state machine, while double first pays for the extra stake. The bet
 * type comes from the owning UI_TwentyOnePlaying, so Show must run before a double click or a cost
 * update.
 */
using UnityEngine;

public class UI_TwentyOnePlaying_HSD : MonoBehaviour
{
    /// <summary>
    /// Set in Show; DoubleBet and UpdateCost read the bet type through it.
    /// </summary>
    private UI_TwentyOnePlaying uiPlaying;

    public UIButton buttonStand;
    public UIButton buttonHit;
    public UIButton buttonDouble;

    /// <summary>
    /// Holds the cost label and currency sprite, and is hidden together with the double button.
    /// </summary>
    public GameObject doubleCost;
    public UILabel lCost;
    public UISprite sCostType;

    private bool buttonEnable = true;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(buttonStand.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonHit.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonDouble.gameObject).onClick = ButtonOnClicked;
    }

    // Update is called once per frame
    void Update()
    {
        if (!buttonEnable)
        {
            return;
        }
    }

    public void Show(UI_TwentyOnePlaying _uiPlaying, TwentyOneWindowState state)
    {
        uiPlaying = _uiPlaying;

        // Reactivates every child, so buttons hidden by an earlier Show come back before the
        // switch below hides what this state forbids.
        gameObject.SetActiveRecursively(true);

        switch (state)
        {
            case TwentyOneWindowState.ShowHSD:
                {
                    // Only this state keeps double, so only here is the displayed cost refreshed.
                    UpdateCost();

                    break;
                }
            case TwentyOneWindowState.ShowHS:
                {
                    buttonDouble.gameObject.SetActiveRecursively(false);

                    doubleCost.SetActiveRecursively(false);

                    break;
                }
            case TwentyOneWindowState.ShowS:
                {
                    buttonDouble.gameObject.SetActiveRecursively(false);
                    buttonHit.gameObject.SetActiveRecursively(false);

                    // Stand is the only choice left in this state.
                    doubleCost.SetActiveRecursively(false);
                    break;
                }
        }

        EnableButtons();
    }

    public void Hide(object param)
    {
        gameObject.SetActiveRecursively(false);
    }

    public void EnableButtons()
    {
        buttonEnable = true;

        buttonStand.isEnabled = true;
        buttonHit.isEnabled = true;
        buttonDouble.isEnabled = true;
    }

    public void DisableButtons()
    {
        buttonEnable = false;

        buttonStand.isEnabled = false;
        buttonHit.isEnabled = false;
        buttonDouble.isEnabled = false;
    }

    // 界面播放的音效、和功能区的区分开
    private void ButtonOnClicked(GameObject button)
    {
        if (button == buttonStand.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);

            // Sent with sender -1 to the controlled player's ID; the state machine reacts to it,
            // not this panel.
            MessageDispatcher.Instance.DispatchMsg(-1, GameCtrl.GetInstance().m_pCtrlPlayer.ID(), FSMMessageType.MyCtrl_TwentyOneStand);
        }
        else if (button == buttonHit.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);

            MessageDispatcher.Instance.DispatchMsg(-1, GameCtrl.GetInstance().m_pCtrlPlayer.ID(), FSMMessageType.MyCtrl_TwentyOneHit);
        }
        else if (button == buttonDouble.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);
            DoubleBet();
        }
    }

    private void DoubleBet()
    {
        // Doubling costs the current stake again, paid in the same currency as the bet.
        int bet = TwentyOneCtrl.BetNumber;
        int haveCost = 0;

        switch (uiPlaying.GetBetType())
        {
            case PriceType.Gem:
                {
                    haveCost = GameDataSave.Gem;
                    // With too little currency, the store for that currency opens, and the method
                    // returns before the stake or the balance changes.
                    if (haveCost < bet)
                    {
                        uiPlaying.uiTwentyOne.CommonButtonClicked(UICommonButtons.GemAdd);

                        return;
                    }
                    else
                    {
                        // The cost is deducted before the stake rises. For example, a stake of 50
                        // with 80 gems leaves 30 gems and a stake of 100.
                        GameDataSave.AddGem(-bet);
                    }

                    break;
                }
            case PriceType.Gold:
                {
                    haveCost = GameDataSave.Gold;
                    if (haveCost < bet)
                    {
                        uiPlaying.uiTwentyOne.CommonButtonClicked(UICommonButtons.GoldAdd);
                        return;
                    }
                    else
                    {
                        GameDataSave.AddGold(-bet);
                    }

                    break;
                }
            default:
                break;
        }

        // Adds the stake to itself, which doubles it.
        TwentyOneCtrl.BetNumber += bet;
        // Refreshes the money display so the deduction shows at once.
        UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();
        MessageDispatcher.Instance.DispatchMsg(-1, GameCtrl.GetInstance().m_pCtrlPlayer.ID(), FSMMessageType.MyCtrl_TwentyOneDouble);
    }

    private void UpdateCost()
    {
        // The shown cost equals the current stake, which is what a double would charge.
        lCost.text = TwentyOneCtrl.BetNumber.ToString();

        switch (uiPlaying.GetBetType())
        {
            case PriceType.Gem:
                {
                    sCostType.spriteName = MyString.CommonGemName;

                    break;
                }
            case PriceType.Gold:
                {
                    sCostType.spriteName = MyString.CommonGoldName;

                    break;
                }
        }
    }
}
