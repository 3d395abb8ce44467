/*
 * Rules panel opened from the intro screen. Back or Escape plays the out-animation. The escape
 * listener is popped only in AnimationOutFinished, after the animation ends, so Hide alone never
 * removes it. Escape is therefore handled until the panel is fully gone.
 */
using UnityEngine;

public class UI_TwentyOneHelp : MonoBehaviour {

    public UI_AnimationCtrl uiAnimationCtrl;
    public UIButton buttonBack;

	// Use this for initialization
	void Start ()
    {
        UIEventListener.Get(buttonBack.gameObject).onClick = ButtonOnClicked;
	}

    public void Show()
    {
        gameObject.SetActiveRecursively(true);
        EnableButtons();
        UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);
        uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale, null, AnimationOutFinished);
    }

    public void Hide()
    {
        uiAnimationCtrl.Hide(false);
    }

    public void AnimationOutFinished()
    {
        UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);
        gameObject.SetActiveRecursively(false);
    }

    public void EnableButtons()
    {
        buttonBack.isEnabled = true;
    }

    public void DisableButtons()
    {
        buttonBack.isEnabled = false;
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
        if (button == buttonBack.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_close);
            Hide();
        }
    }

}
