/*
 * Shows a yes/no confirmation over the quick-draw shooting panel and freezes time while it is
 * open. UI_QuickDrawShooting opens it through Show and passes itself in. Each answer, whether from
 * a button or the Escape key, goes back through UIGiveUpButton, and that panel decides whether to
 * hide this dialog. Show pushes an Escape listener that Hide pops, so the two calls must come in
 * pairs.
 */
using UnityEngine;
public class UI_QuickDrawGiveUp : MonoBehaviour
{
    public UI_AnimationCtrl uiAnimationCtrl;
    private UI_QuickDrawShooting uiShooting;

    public UIButton buttonYes;
    public UIButton buttonNo;

	private void Start ()
    {
        // Both buttons share one handler, which tells them apart by their GameObject.
        UIEventListener.Get(buttonYes.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonNo.gameObject).onClick = ButtonOnClicked;
	}
    public void Show(UI_QuickDrawShooting _uiShooting)
    {
        AdVedioCallBack.Instance.ShowDelayFullScreen("27");
        GameCtrl.SetTimeScale(0f);
        this.uiShooting = _uiShooting;
        gameObject.SetActiveRecursively(true);
        EnableButtons();
        uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale, null, AnimationOutFinished);
        UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);
    }
    public void KeyEscapeClicked()
    {
        // Escape counts as No, and only while the dialog is active.
        if (this.gameObject.active)
        {
            ButtonOnClicked(buttonNo.gameObject);
        }
    }
    public void Hide(bool enforce)
    {
        UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);
        // A value of true skips the hide animation and deactivates the dialog at once, as the
        // shooting panel's Show does.
        if (enforce == true)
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
        // Play Click Sound
        if (button == buttonYes.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1f);
            uiShooting.UIGiveUpButton(SelectedButton.Yes);
        }
        else if (button == buttonNo.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1f);
            uiShooting.UIGiveUpButton(SelectedButton.No);
        }
    }
}
