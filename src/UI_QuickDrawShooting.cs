/*
 * Runs the in-round quick-draw screen: the round label, a back button that opens the give-up
 * dialog, a full-screen touch area, an optional on-screen joystick, and a marker that follows a
 * target to show whether a shot is allowed. Touch and joystick input is not acted on here but
 * written into static InputPool fields for other code to read. Button state is tied to uiGiveUp:
 * enabling or disabling here also enables or disables the dialog's buttons, and the dialog reports
 * its answer back through UIGiveUpButton.
 */
using UnityEngine;
public class UI_QuickDrawShooting : MonoBehaviour
{
    private UI_QuickDraw uiQuickDraw;
    public UI_QuickDrawGiveUp uiGiveUp;
    private bool buttonEnable = true;

    #region Components
    public UIButton buttonBack;
    public UILabel lRountNum;
    public UIButton buttonFullScreen;
    public UISprite SpriteCanShoot;
    public UIFollowing canShootFollow;
    #endregion Components

	private void Start ()
    {
        UIEventListener.Get(buttonBack.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonFullScreen.gameObject).onPress = ButtonOnPressing;
	}
    void Update()
    {
        if (!buttonEnable)
        {
            return;
        }
    }
    public void Show(UI_QuickDraw _uiQuickDraw)
    {
        GameCtrl.SetTimeScale(1f);
        this.uiQuickDraw = _uiQuickDraw;
        gameObject.SetActiveRecursively(true);
        UpdateShowingState();
        EnableButtons();
        // Closes any dialog left open from an earlier round, without animation.
        uiGiveUp.Hide(true);
        this.SpriteCanShoot.gameObject.SetActiveRecursively(false);
    }
    public void Hide()
    {
        UI_Manage.GetInstance().uiCommon.Hide(UICommonType.MyJoystick);
        gameObject.SetActiveRecursively(false);
    }
    public void EnableButtons()
    {
        buttonEnable = true;
        buttonBack.isEnabled = true;
        uiGiveUp.EnableButtons();
    }
    public void DisableButtons()
    {
        buttonEnable = false;
        buttonBack.isEnabled = false;
        uiGiveUp.DisableButtons();
    }
    public void KeyEscapeClicked()
    {
        if (this.buttonBack.gameObject.active)
        {
            ButtonOnClicked(buttonBack.gameObject);
        }
    }
    void ButtonOnClicked(GameObject button)
    {
        // Play Click Sound
        if (button == buttonBack.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_close, 1f);
            // Order matters: DisableButtons also disables the dialog's buttons, and uiGiveUp.Show
            // then enables them again, so only the back button stays off while the dialog is up.
            DisableButtons();
            uiGiveUp.Show(this);
        }
    }
    void ButtonOnPressing(GameObject button, bool press)
    {
        if (button == buttonFullScreen.gameObject)
        {
            if (press)
            {
                // Only the press-down sets the flag; a release does not clear it.
                InputPool.HasTouchedScreen = true;
            }
        }
    }
    public void UIGiveUpButton(SelectedButton button)
    {
        switch (button)
        {
            case SelectedButton.Yes:
                // Both answers restore time scale 1, undoing the pause set by uiGiveUp.Show.
                GameCtrl.SetTimeScale(1f);
                GameCtrl.GetInstance().QdShootingGiveUp();
                break;
            case SelectedButton.No:
            	GameCtrl.SetTimeScale(1f);
            	this.uiGiveUp.Hide(false);
                // Re-enables the back button, which was disabled when the dialog opened.
                EnableButtons();
                break;
        }
    }
    public void SetMyJoystickEnable(bool enable)
    {
        if (enable)
        {
            UI_Manage.GetInstance().uiCommon.Show(UICommonType.MyJoystick, null);
            // The three callbacks are registered again on every enable.
            UI_Manage.GetInstance().uiCommon.uiJoystick.SetJoystickStart(On_JoystickMoveStart);
            UI_Manage.GetInstance().uiCommon.uiJoystick.SetJoystickHolding(On_JoystickHolding);
            UI_Manage.GetInstance().uiCommon.uiJoystick.SetJoystickEnd(On_JoystickMoveEnd);
        }
        else
        {
            UI_Manage.GetInstance().uiCommon.Hide(UICommonType.MyJoystick);
        }
    }
    public void On_JoystickMoveStart(Vector2 preJoystickPos, Vector2 joystickPos)
    {
        // A new touch sets both the previous and current positions to the start point, so the
        // first movement delta is zero.
        InputPool.IsTouchRockBegin = true;
        InputPool.IsTouchingRock = true;
        InputPool.RockPreTouchingPos = joystickPos;
        InputPool.RockTouchingPos = joystickPos;
    }
    public void On_JoystickHolding(Vector2 preJoystickPos, Vector2 joystickPos)
    {
        InputPool.IsTouchingRock = true;
        InputPool.RockPreTouchingPos = preJoystickPos;
        InputPool.RockTouchingPos = joystickPos;
    }
    public void On_JoystickMoveEnd(Vector2 preJoystickPos, Vector2 joystickPos)
    {
        InputPool.IsTouchRockBegin = false;
        InputPool.IsTouchingRock = false;
        // The end flag is set here but not cleared by any of these callbacks.
        InputPool.isTouchRockEnd = true;
        InputPool.RockPreTouchingPos = preJoystickPos;
        InputPool.RockTouchingPos = joystickPos;
    }
    public void UpdateShowingState()
    {
        // For example, a currentRound of 3 gives the text "ROUND:3".
        lRountNum.text = "ROUND:" + QuickDrawCtrl.currentRound.ToString();
    }
    public void SetCanShootUiActive(bool enable)
    {
        canShootFollow.SetUIFollowActive(enable);
    }
    public void SetCanShootUiTarget(Transform target, Camera uiCamera, Camera mainCamera)
    {
        canShootFollow.SetTarget(target, uiCamera, mainCamera);
    }
    public void SetCanShootUiCanShoot(bool canShoot)
    {
        if (canShoot)
        {
            SpriteCanShoot.spriteName = "UI_Duel_green";
        }
        else
        {
            SpriteCanShoot.spriteName = "UI_Duel_red";
        }
    }
}
