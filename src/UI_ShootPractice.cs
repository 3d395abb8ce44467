/*
 * Hosts the shooting-practice screen and switches among three child panels: bet entry, the live
 * shooting HUD and the result panel. Show takes a UISpPara, sets the time scale to 0, registers
 * KeyEscapeClicked on UI_Manage's escape stack and then calls SetCurrentWindow. SetCurrentWindow
 * turns every child off so that only the chosen panel's own Show brings it back. uiPara.showWhich
 * is shared state that Escape routing and Hide both branch on, so it must be set before either
 * runs. Gameplay pushes round, headshot, combo and score-gain popups through the four hint fields,
 * taking their text from static ShootPracticeCtrl values.
 */
using UnityEngine;

public class UI_ShootPractice : MonoInstance<UI_ShootPractice>, UIBase
{
    public UI_ShootPracticeEnter uiSpReady;
    public UI_ShootPracticeShooting uiSpShooting;
    public UI_ShootPracticeGameOver uiSpGameOver;

    public UI_WordsHintAlpha uiRounding;
    public UI_WordsHintAlpha uiHeadshot;
    public UI_WordsHintAlpha uiCombo;
    public UI_WordsHintAlpha uiScoreAdd;

    /// <summary>
    /// Makes the scale reset in Show happen only on the first call.
    /// </summary>
    private bool hasSetScale = false;

    [HideInInspector]
    public UISpPara uiPara = new UISpPara();
    private bool buttonEnable = true;

    // Update is called once per frame
    void Update()
    {
        if (!buttonEnable)
            return;
    }

    /// <summary>
    /// Forwards Escape only to the panel named by uiPara.showWhich, and only while this screen is
    /// active; any other enum value does nothing.
    /// </summary>
    public void KeyEscapeClicked()
    {
        if (gameObject.active)
        {
            switch (uiPara.showWhich)
            {
                case ShootPracticeWindows.Ready2Enter:
                    uiSpReady.KeyEscapeClicked();
                    break;
                case ShootPracticeWindows.Shooting:
                    uiSpShooting.KeyEscapeClicked();
                    break;
                case ShootPracticeWindows.GameOver:
                    uiSpGameOver.KeyEscapeClicked();
                    break;
            }
        }
    }

    public void SetCurrentWindow(ShootPracticeWindows window, UIWindows whichCallMe)
    {
        uiPara.showWhich = window;
        uiPara.whichCallMe = whichCallMe;

        // Deactivating everything and then reactivating only the root leaves all child panels off,
        // so the panel picked below is the only one its own Show turns back on.
        gameObject.SetActiveRecursively(false);
        gameObject.active = true;

        switch (uiPara.showWhich)
        {
            case ShootPracticeWindows.Ready2Enter:
                // The entry panel gets the coin/gem bar with CommonButtonClicked as its handler,
                // so the bar's add buttons open the store; the result panel shows no common bar
                // here.
                UI_Manage.GetInstance().uiCommon.Show(UICommonType.Coin_Gem,
                                                        this.CommonButtonClicked);
                uiSpReady.Show(this);                
                break;
            case ShootPracticeWindows.Shooting:
                UI_Manage.GetInstance().uiCommon.Show(UICommonType.UICamerRotate, 
                    null);
                uiSpShooting.Show(this);
                break;
            case ShootPracticeWindows.GameOver:
                uiSpGameOver.Show(this, uiPara.whichCallMe);
                break;
        }
    }

    public void Show(object param)
    {
        if (!hasSetScale)
        {
            transform.localScale = Vector3.one;
            hasSetScale = true;
        }

        // Time scale goes to 0 here; when the Shooting window is chosen, the shooting panel's Show
        // sets it back to 1.
        GameCtrl.SetTimeScale(0);

        // A param that is not a UISpPara throws at this cast, and a null one fails as soon as
        // uiPara.showWhich is read below.
        uiPara = (UISpPara)param;
        gameObject.SetActiveRecursively(false);
        gameObject.active = true;

        SetCurrentWindow(uiPara.showWhich, uiPara.whichCallMe);

        // Paired with the Pop in Hide, so Escape reaches this screen only between Show and Hide.
        UI_Manage.GetInstance().PushInputEscapeLisener(
            new UI_Manage.InputEscapeLisener(KeyEscapeClicked));
    }

    public void Hide(object param)
    {
        GameCtrl.SetTimeScale(1);

        UI_Manage.GetInstance().uiCommon.Hide(UICommonType.UICamerRotate);
        
        // A fresh delegate built from the same method and target is equal, under delegate
        // equality, to the one pushed in Show.
        UI_Manage.GetInstance().PopInputEscapeLisener(
            new UI_Manage.InputEscapeLisener(KeyEscapeClicked));

        // For Ready2Enter and GameOver, the visible panel animates out, and the root is switched
        // off directly only when that panel is already inactive; other panels still open are
        // forced off without animation. Shooting switches everything off at once.
        switch (uiPara.showWhich)
        {
            case ShootPracticeWindows.Ready2Enter:
                if (uiSpReady.gameObject.active)
                {
                    uiSpReady.Hide(null);
                }
                else
                {
                    gameObject.SetActiveRecursively(false);                    
                }

                if (uiSpGameOver.gameObject.active)
                {
                    uiSpGameOver.Hide(true);
                }

                if (uiSpShooting.gameObject.active)
                {
                    uiSpShooting.Hide();
                }
                break;
            case ShootPracticeWindows.Shooting:
                gameObject.SetActiveRecursively(false);
                break;
            case ShootPracticeWindows.GameOver:
                if (uiSpGameOver.gameObject.active)
                {
                    uiSpGameOver.Hide(true);
                }
                else
                {
                    gameObject.SetActiveRecursively(false);
                }

                if (uiSpReady.gameObject.active)
                {
                    uiSpReady.Hide(true);
                }

                if (uiSpShooting.gameObject.active)
                {
                    uiSpShooting.Hide();
                }
                break;
        }
    }

    /// <summary>
    /// Cascades to all three panels; the shooting panel also passes it on to its give-up dialog.
    /// </summary>
    public void EnableButtons()
    {
        buttonEnable = true;
        uiSpReady.EnableButtons();
        uiSpShooting.EnableButtons();
        uiSpGameOver.EnableButtons();
    }

    public void DisableButtons()
    {
        buttonEnable = false;
        uiSpReady.DisableButtons();
        uiSpShooting.DisableButtons();
        uiSpGameOver.DisableButtons();
    }

    /// <summary>
    /// Both add buttons open the store for their own currency with ShootPracticeUI as the caller;
    /// any other common button is ignored.
    /// </summary>
    public void CommonButtonClicked(UICommonButtons button)
    {
        switch (button)
        {
            case UICommonButtons.GemAdd:
                UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show,
                                                        new StoreParam(PriceType.Gem, UIWindows.ShootPracticeUI));
                break;
            case UICommonButtons.GoldAdd:
                UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show,
                                                        new StoreParam(PriceType.Gold, UIWindows.ShootPracticeUI));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The bet is read from the entry panel, whose fields keep their values after it is hidden, so
    /// the result panel can still ask for them here.
    /// </summary>
    public PriceType GetBetType()
    {
        return uiSpReady.GetBetType(); 
    }

    public int GetBetNumber()
    {
        return uiSpReady.GetBetNumber(); 
    }

    public void ShowShootingRound()
    {
        // Takes the static round counter, e.g. round 3 gives "Round 3", which is passed to the
        // hint with 1.5.
        string words = "Round " + ShootPracticeCtrl.currentRound.ToString();

        uiRounding.PlayAppearAni(words, 1.50f);
    }

    public void ShowHeadshot()
    {
        uiHeadshot.PlayAppearAni(1.0f);
    }

    public void ResetRoundTimeLeft(float time)
    {
        uiSpShooting.SetRoundTimeLeft(time);
    }

    public void SetRoundEnable(bool enable)
    {
        uiSpShooting.SetRoundEnable(enable);
    }

    public void ShowCombos()
    {
        string words = "Combo x " + ShootPracticeCtrl.comboNum.ToString();

        uiCombo.PlayAppearAni(words, 0.5f);
    }

    public void ShowScoreAdd()
    {
        // Prefixes the static gain with a plus sign, e.g. AddScore 25 shows "+25".
        string words = "+" + ShootPracticeCtrl.AddScore.ToString();

        uiScoreAdd.PlayAppearAni(words, 0.5f);
    }

    public void UpdateScore()
    {
        uiSpShooting.UpdateScore();
    }
}
