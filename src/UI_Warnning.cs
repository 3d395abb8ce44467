/*
 * Warning popup with one back button. Show pauses time, sets the scale to one on the first showing
 * only, registers the escape handler and plays the opening animation. Hide disables the button,
 * restores time, drops the handler and starts the closing animation, whose callback deactivates
 * the popup.
 */
using UnityEngine;

public class UI_Warnning : MonoInstance<UI_Warnning>, UIBase {
    public UI_AnimationCtrl uiAnimationCtrl;
    public UIButton buttonBack;

    private bool hasSetScale;

    // Use this for initialization
    void Start () {
        UIEventListener.Get(buttonBack.gameObject).onClick = ButtonOnClicked;
    }

    public void Show(object param)
    {
        GameCtrl.SetTimeScale(0);

        // hasSetScale makes the scale reset happen once per component, so later showings keep
        // whatever scale the animation leaves.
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

    public void Hide(object param)
    {
        // Disabled first so the back button cannot fire again while the closing animation runs.
        DisableButtons();

        GameCtrl.RecoverTimeScale();

        UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);

        uiAnimationCtrl.Hide();
    }

    public void AnimationOutFinished()
    {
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

            // Closing goes through UI_Manage rather than calling Hide directly.
            UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Warnning_Hide, null);
        }
    }
}
