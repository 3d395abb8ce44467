/*
 * Implements the live HUD of a shooting round: it shows round, target and current score, counts
 * down the round time and turns Back into a give-up prompt. Two regulators work together here.
 * m_tTimeRegulator holds the round countdown, and m_tUpdateTime fires every 0.2 s so that Update
 * refreshes the label. The refresh reports the timeout to GameCtrl once the label reaches zero.
 * Shoot only raises a flag in InputPool for gameplay code to read.
 */
using UnityEngine;

public class UI_ShootPracticeShooting : MonoBehaviour
{
    FlexibleTimeRegulator m_tTimeRegulator;
    FlexibleTimeRegulator m_tUpdateTime;

    private UI_ShootPractice uiShootPractice;
    public UI_ShootPracticeGiveUp uiGiveUp;

    public UIButton buttonBack;
    public UIButton buttonShoot;

    public UILabel lRountNum;
    public UILabel lTimeLeft;
    public UILabel lTargetScore;
    public UILabel lCurScore;

    private bool buttonEnable = true;

    // Use this for initialization
    void Start()
    {
        m_tTimeRegulator = new FlexibleTimeRegulator();
        m_tUpdateTime = new FlexibleTimeRegulator();

        // Update refreshes the countdown label on this 0.2 s period rather than every frame.
        m_tUpdateTime.ResetPeriodTime(0.2f);

        UIEventListener.Get(buttonBack.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonShoot.gameObject).onClick = ButtonOnClicked;
    }



    // Update is called once per frame
    void Update()
    {
        // While buttons are locked, e.g. with the give-up dialog open, the countdown label stops
        // refreshing.
        if (!buttonEnable)
            return;

        if (m_tUpdateTime.IsTimeEnd())
        {
            m_tUpdateTime.ReEnableRegulator();
            UpdateTime();
        }
    }


    public void Show(UI_ShootPractice _uiSP)
    {
        // Sets the time scale to 1 here, after the parent's Show has set it to 0.
        GameCtrl.SetTimeScale(1);

        uiShootPractice = _uiSP;

        gameObject.SetActiveRecursively(true);

        UpdateScore();
        EnableButtons();

        // Starts with the give-up dialog off, without animation.
        uiGiveUp.Hide(true);
    }

    public void Hide()
    {
        gameObject.SetActiveRecursively(false);
    }

    public void EnableButtons()
    {
        buttonEnable = true;
        buttonBack.isEnabled = true;
        buttonShoot.isEnabled = true;
        uiGiveUp.EnableButtons();
    }

    public void DisableButtons()
    {
        buttonEnable = false;
        buttonBack.isEnabled = false;
        buttonShoot.isEnabled = false;
        uiGiveUp.DisableButtons();
    }

    public void KeyEscapeClicked()
    {
        if (buttonBack.gameObject.active)
            ButtonOnClicked(buttonBack.gameObject);
    }

    void ButtonOnClicked(GameObject button)
    {
        if (button == buttonBack.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_close,
                                                        1.0f);
            // The round is held at time scale 0 with buttons locked while the dialog asks;
            // UIGiveUpButton restores both on No.
            GameCtrl.SetTimeScale(0);
            DisableButtons();
            uiGiveUp.Show(this);
        }
        else if (button == buttonShoot.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal,
                                                        1.0f);
            InputPool.buttonShootClicked = true;
        }
    }

    public void UIGiveUpButton(SelectedButton button)
    {
        switch (button)
        {
            case SelectedButton.Yes:
                GameCtrl.SetTimeScale(1);
                GameCtrl.GetInstance().SpShootingGiveUp();
                break;
            case SelectedButton.No:
                GameCtrl.SetTimeScale(1);
                uiGiveUp.Hide(false);
                EnableButtons();
                break;
        }
    }

    /// <summary>
    /// Restarts the countdown and shows it at once, but the periodic refresh stays off until
    /// SetRoundEnable(true).
    /// </summary>
    public void SetRoundTimeLeft(float time)
    {
        m_tTimeRegulator.ResetPeriodTime(time);
        UpdateTime();
        m_tUpdateTime.DisableRegulator();
    }

    public void SetRoundEnable(bool enable)
    {
        if (enable)
        {
            m_tUpdateTime.ReEnableRegulator();
        }
        else
        {
            m_tUpdateTime.DisableRegulator();
        }
    }

    public void UpdateScore()
    {
        lRountNum.text = ShootPracticeCtrl.currentRound.ToString();
        lTargetScore.text = ShootPracticeCtrl.TargetScore.ToString();
        lCurScore.text = ShootPracticeCtrl.CurScore.ToString();
    }

    void UpdateTime()
    {
        float timeLeft = m_tTimeRegulator.GetLeftTime();
        // Negative time becomes 0.001, so the label reads 0 rather than a negative number.
        timeLeft = (timeLeft < 0) ? 0.001f : timeLeft;
        int time = (int)(timeLeft);
        // Rounds up only when the fraction exceeds 0.1: 3.2 shows 4, 3.05 shows 3, and 0.05 shows
        // 0, which ends the round.
        int roundUp = timeLeft - time > 0.1f ? 1 : 0;
        time += roundUp;
        lTimeLeft.text = time.ToString();

        // Runs on each refresh that reads 0, not just the first.
        if (time <= 0)
        {
            GameCtrl.GetInstance().SetRoundTimeOver(true);
        }
    }
}
