/*
 * Implements the confirmation dialog shown when the player backs out of a shooting round, passing
 * Yes or No back to the shooting panel that opened it. Show pushes KeyEscapeClicked onto
 * UI_Manage's escape stack and Hide pops it, so Escape answers No only while the dialog is
 * registered.
 */
using UnityEngine;

public class UI_ShootPracticeGiveUp : MonoBehaviour
{
    public UI_AnimationCtrl uiAnimationCtrl;
    /// <summary>
    /// Set in Show; both button answers are forwarded to it.
    /// </summary>
    private UI_ShootPracticeShooting uiShooting;

    public UIButton buttonYes;
    public UIButton buttonNo;

    // Use this for initialization
    void Start()
    {

        UIEventListener.Get(buttonYes.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonNo.gameObject).onClick = ButtonOnClicked;
    }

    public void Show(UI_ShootPracticeShooting _uiSP)
    {
        AdVedioCallBack.Instance.ShowDelayFullScreen("27");
        uiShooting = _uiSP;

        gameObject.SetActiveRecursively(true);
                
        EnableButtons();

        uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale, null,
                            AnimationOutFinished);
        UI_Manage.GetInstance().PushInputEscapeLisener(
            new UI_Manage.InputEscapeLisener(KeyEscapeClicked));
    }

    public void KeyEscapeClicked()
    {
        if (gameObject.active)
        {
            ButtonOnClicked(buttonNo.gameObject);
        }
    }

    /// <summary>
    /// The listener is popped in both modes; true then deactivates at once, and false plays the
    /// controller's exit.
    /// </summary>
    public void Hide(bool enforce)
    {
        UI_Manage.GetInstance().PopInputEscapeLisener(
            new UI_Manage.InputEscapeLisener(KeyEscapeClicked));

        if (enforce)
        {
            AnimationOutFinished();
        }
        else
        {
            uiAnimationCtrl.Hide(false);
        }
    }

    public void AnimationOutFinished()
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

    void ButtonOnClicked(GameObject button)
    {
        // Neither answer hides the dialog here; UIGiveUpButton on the shooting panel decides what
        // happens.
        if (button == buttonYes.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal,
                                                        1.0f);
            uiShooting.UIGiveUpButton(SelectedButton.Yes);
        }
        else if (button == buttonNo.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal,
                                                        1.0f);
            uiShooting.UIGiveUpButton(SelectedButton.No);
        }
    }
}
