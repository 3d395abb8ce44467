/*
 * Surrender confirmation dialog. Yes and No both pass the choice to the playing screen's
 * UIGiveUpButton, and this class does nothing more itself. Show pushes an escape listener that
 * acts as No while the dialog is active, and Hide pops it. Hide(true) skips the out-animation.
 */
using UnityEngine;

public class UI_TwentyOneGiveUp : MonoBehaviour
{
    public UI_AnimationCtrl uiAnimationCtrl;

    /// <summary>
    /// Set by Show. Both buttons call into it, so Show must run before any click.
    /// </summary>
    private UI_TwentyOnePlaying uiPlaying;

    public UIButton buttonYes;
    public UIButton buttonNo;

	// Use this for initialization
	void Start ()
    {
        UIEventListener.Get(buttonYes.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonNo.gameObject).onClick = ButtonOnClicked;
	}

    public void Show(UI_TwentyOnePlaying _uiPlaying)
    {
        AdVedioCallBack.Instance.ShowDelayFullScreen("27");
        uiPlaying = _uiPlaying;
        gameObject.SetActiveRecursively(true);
        EnableButtons();
        uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale, null, AnimationOutFinished);
        UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);
    }


    public void KeyEscapeClicked()
    {
        // Escape counts as No, and only while the dialog is active.
        if (gameObject.active)
        {
            ButtonOnClicked(buttonNo.gameObject);
        }
    }

    public void Hide(bool enforce)
    {
        UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);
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

    private void ButtonOnClicked(GameObject button)
    {
        if (button == buttonYes.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);

            uiPlaying.UIGiveUpButton(SelectedButton.Yes);
        }
        else if (button == buttonNo.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);

            uiPlaying.UIGiveUpButton(SelectedButton.No);
        }
    }
}
