/*
 * Drives the in-play screen of the twenty-one game. Show activates the screen, resets every
 * sub-panel to hidden, shows the shared coin and gem bar, and opens the bet panel when that window
 * is requested. SetWindowState then shows or hides the score, hit/stand/double, insurance and
 * game-over panels; each panel's Show receives this object so it can ask for the bet type or reach
 * the outer window. Enabling and disabling buttons fans out to four of the sub-panels. The give-up
 * button pauses time and opens a confirmation whose answer returns through UIGiveUpButton.
 */
using UnityEngine;

public class UI_TwentyOnePlaying : MonoBehaviour
{
    [HideInInspector]
    public UI_TwentyOne uiTwentyOne;

    public UI_TwentyOneGiveUp uiGiveUp;
    public UI_TwentyOneBet uiBet;
    public UI_TwentyOneInsurance uiInsurance;
    public UI_TwentyOneScore uiScore;
    public UI_TwentyOnePlaying_HSD uiHSD;
    public UI_TwentyOneGameOver uiCalculate;

    public UIButton buttonGiveUp;

    private bool buttonEnable = true;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(buttonGiveUp.gameObject).onClick = ButtonOnClicked;
    }

    // Update is called once per frame
    void Update()
    {
        if (!buttonEnable)
        {
            return;
        }
    }

    public void Show(UI_TwentyOne _uiTwentyOne, TwentyOneWindows _showWhich)
    {
        // Play runs at normal speed here, and Hide sets the scale back to 0.
        GameCtrl.SetTimeScale(1f);

        uiTwentyOne = _uiTwentyOne;

        // Activates every child, so the calls below hide each panel explicitly to start from a
        // known state.
        gameObject.SetActiveRecursively(true);

        uiScore.Hide(null);
        uiGiveUp.Hide(true);
        uiBet.Hide(null);
        uiInsurance.Hide(null);
        uiCalculate.Hide(true);
        uiHSD.Hide(null);

        // 通用的界面
        UI_Manage.GetInstance().uiCommon.Show(UICommonType.Coin_Gem, CommonButtonClicked);

        // 在显示之前
        switch (_showWhich)
        {
            // Only the bet window is opened here. Any other value leaves all sub-panels hidden
            // until SetWindowState shows one.
            case TwentyOneWindows.Playing_Bet:
                {
                    uiBet.Show(this);
                    break;
                }
            default:
                break;
        }

        EnableButtons();
    }

    public void Hide()
    {
        GameCtrl.SetTimeScale(0f);

        UI_Manage.GetInstance().uiCommon.Hide(UICommonType.Coin_Gem);

        gameObject.SetActiveRecursively(false);
    }

    public void EnableButtons()
    {
        buttonEnable = true;

        buttonGiveUp.isEnabled = true;

        uiGiveUp.EnableButtons();
        uiBet.EnableButtons();
        uiInsurance.EnableButtons();
        uiHSD.EnableButtons();
    }

    public void DisableButtons()
    {
        buttonEnable = false;

        buttonGiveUp.isEnabled = false;

        uiGiveUp.DisableButtons();
        uiBet.DisableButtons();
        uiInsurance.DisableButtons();
        uiHSD.DisableButtons();
    }

    /// <summary>
    /// Escape acts only while the give-up button is active, and then behaves exactly like clicking
    /// it.
    /// </summary>
    public void KeyEscapeClicked()
    {
        if (buttonGiveUp.gameObject.active)
        {
            ButtonOnClicked(buttonGiveUp.gameObject);
        }
    }

    // 界面播放的音效、和功能区的区分开
    private void ButtonOnClicked(GameObject button)
    {
        if (button == buttonGiveUp.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);
            // Pauses time while the confirmation is open; both answers in UIGiveUpButton set the
            // scale back to 1.
            GameCtrl.SetTimeScale(0f);
            // Disables this screen and the sub-panels so nothing behind the confirmation can be
            // pressed.
            DisableButtons();
            uiGiveUp.Show(this);
        }
    }

    public void CommonButtonClicked(UICommonButtons button)
    {
        switch (button)
        {
            case UICommonButtons.GemAdd:
                {
                    // Opens the store on gems and names this window as the caller. GoldAdd does
                    // the same for gold, and other common buttons are ignored.
                    UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show, new StoreParam(PriceType.Gem, UIWindows.TwentyOneUI));

                    break;
                }
            case UICommonButtons.GoldAdd:
                {
                    UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show, new StoreParam(PriceType.Gold, UIWindows.TwentyOneUI));

                    break;
                }
            default:
                break;
        }
    }

    public void UIGiveUpButton(SelectedButton button)
    {
        switch (button)
        {
            case SelectedButton.Yes:
                {
                    GameCtrl.SetTimeScale(1f);
                    // In this method Yes leaves the confirmation open and the buttons disabled,
                    // and hands over to GameCtrl.
                    GameCtrl.GetInstance().TwentyOneGameGiveUp();
                    break;
                }
            case SelectedButton.No:
                {
                    GameCtrl.SetTimeScale(1f);
                    uiGiveUp.Hide(false);
                    EnableButtons();
                    break;
                }
            default:
                break;
        }
    }

    public void SetWindowState(TwentyOneWindowState state)
    {
        switch(state)
        {
            case TwentyOneWindowState.HideBetShowScore:
                {
                    uiBet.Hide(null);
                    uiScore.Show(this);
                    break;
                }
            // All three HSD states go to the same panel, which uses the state to decide which of
            // hit, stand and double to show.
            case TwentyOneWindowState.ShowHSD:
                {
                    uiHSD.Show(this, state);
                    break;
                }
            case TwentyOneWindowState.ShowHS:
                {
                    uiHSD.Show(this, state);
                    break;
                }
            case TwentyOneWindowState.ShowS:
                {
                    uiHSD.Show(this, state);
                    break;
                }
            case TwentyOneWindowState.ShowInsurance:
                {
                    uiInsurance.Show(this);
                    break;
                }
            case TwentyOneWindowState.HideHSD:
                {
                    uiHSD.Hide(null);
                    break;
                }
            case TwentyOneWindowState.HideInsurance:
                {
                    uiInsurance.Hide(null);
                    break;
                }
            // Replaces the score panel with the result panel.
            case TwentyOneWindowState.ShowGameOver:
                {
                    uiScore.Hide(null);
                    uiCalculate.Show(this);
                    break;
                }
            default:
                break;
        }
    }

    public PriceType GetBetType()
    {
        return uiBet.GetBetType();
    }

    public void UpdateScore(bool Finish)
    {
        uiScore.UpdateScore(Finish);
    }
}
