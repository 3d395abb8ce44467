/*
 * Intro screen for the mini-game, shown with an alpha-and-scale animation, with back, play and
 * help buttons. When the in-animation ends for the first time ever, it opens the help panel and
 * records that in saved data. Back hides this mini-game's UI and the coin and gem bar. If the
 * playing screen opened it, Back restores that screen and then tells GameCtrl the player is
 * leaving. Play hands control to GameCtrl.AcceptTwentyOneGame.
 */
using UnityEngine;

public class UI_TwentyOneEnter : MonoBehaviour
{

    public UI_AnimationCtrl uiAnimationCtrl;
    public UI_TwentyOneHelp uiHelp;
    public UIButton buttonBack;
    public UIButton buttonPlay;
    public UIButton buttonHelp;

    /// <summary>
    /// Set by Show. Back reads uiPara.whichCallMe from it, so Show must run before any click.
    /// </summary>
    UI_TwentyOne uiTwentyOne;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(buttonBack.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonHelp.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonPlay.gameObject).onClick = ButtonOnClicked;
    }

    public void Show(UI_TwentyOne _uiTwentyOne)
    {
        uiTwentyOne = _uiTwentyOne;
        gameObject.SetActiveRecursively(true);
        EnableButtons();

        // The help panel starts hidden on every Show. AnimationInFinished may then open it.
        uiHelp.gameObject.SetActiveRecursively(false);

        uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale, AnimationInFinished, AnimationOutFinished);
    }

    public void AnimationInFinished()
    {
        if (!GameDataSave.HasShow21Help)
        {
            ButtonOnClicked(buttonHelp.gameObject);
            // The flag is set only after the panel has been opened, so help opens by itself only
            // on the first entry.
            GameDataSave.HasShow21Help = true;
        }
    }

    public void Hide(object param)
    {
        uiAnimationCtrl.Hide(false);
    }

    public void AnimationOutFinished()
    {
        gameObject.SetActiveRecursively(false);
    }

    public void EnableButtons()
    {
        buttonBack.isEnabled = true;
        buttonPlay.isEnabled = true;
        buttonHelp.isEnabled = true;
    }

    public void DisableButtons()
    {
        buttonBack.isEnabled = false;
        buttonPlay.isEnabled = false;
        buttonHelp.isEnabled = false;
    }

    public void KeyEscapeClicked()
    {
        // Escape acts only while the back button's object is active.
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

            UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_TwentyOne_Hide);
            UI_Manage.GetInstance().uiCommon.Hide(UICommonType.Coin_Gem);
            // Only when the playing screen opened this one are that screen's common UI and buttons
            // restored. Other callers get nothing extra here.
            switch (uiTwentyOne.uiPara.whichCallMe)
            {
                case UIWindows.PlayingUI:
                    UI_Manage.GetInstance().uiPlayingUICreator.ShowUICommon();
                    UI_Manage.GetInstance().uiPlayingUICreator.EnableButtons();
                    break;
            }

            GameCtrl.GetInstance().TwentyOneGameOverLeave();
        }
        else if (button == buttonPlay.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);

            GameCtrl.GetInstance().AcceptTwentyOneGame();
            AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.blackjack_game_play);
        }
        else if (button == buttonHelp.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal);
            uiHelp.Show();
        }
    }

}
