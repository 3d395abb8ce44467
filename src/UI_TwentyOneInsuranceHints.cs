/*
 * Insurance hint popup that pauses the game while open. Show sets the time scale to 0 and pushes
 * an escape listener. Once the out-animation ends, AnimationOutFinished restores the time scale
 * and pops the listener. Both buttons close it with the animation. Hide(true) only deactivates the
 * popup and skips those restore steps, so it is meant for when the popup was never shown.
 */
using UnityEngine;

public class UI_TwentyOneInsuranceHints : MonoInstance<UI_TwentyOneInsuranceHints>, UIBase
{

    public UI_AnimationCtrl uiAnimationCtrl;
    public UIButton buttonBack;
    public UIButton buttonGet;

    /// <summary>
    /// Makes the scale reset to Vector3.one happen only on the first Show.
    /// </summary>
    bool hasSetScale = false;

	// Use this for initialization
	void Start ()
    {
        UIEventListener.Get(buttonBack.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonGet.gameObject).onClick = ButtonOnClicked;
	}

    public void Show()
    {
        GameCtrl.SetTimeScale(0);
        if (!hasSetScale)
        {
            transform.localScale = Vector3.one;
            hasSetScale = true;
        }

        gameObject.SetActiveRecursively(true);
        EnableButtons();
        UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);
        uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale, null, AnimationOutFinished);
    }

    public void Hide(bool enforce)
    {
        if (enforce)
        {
            gameObject.SetActiveRecursively(false);
        }
        else
        {
            uiAnimationCtrl.Hide(false);
        }
    }

    public void AnimationOutFinished()
    {
        GameCtrl.RecoverTimeScale();
        gameObject.SetActiveRecursively(false);
        // Popped only here, so the listener stays active until the popup has fully closed.
        UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);
    }

    public void EnableButtons()
    {
        buttonBack.isEnabled = true;
        buttonGet.isEnabled = true;
    }

    public void DisableButtons()
    {
        buttonBack.isEnabled = false;
        buttonGet.isEnabled = false;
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
        if (button == buttonBack.gameObject ||
            button == buttonGet.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_close);
            Hide(false);
        }
    }
}
