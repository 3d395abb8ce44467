/*
 * Runs the in-game HUD: the pause and mission buttons, the weapon wheel and the coin and gem bar.
 * One click handler tells the buttons apart by object and opens the pause or replay window, naming
 * PlayingUI as the caller. Update pulses the mission button while the flag set by SetMissionScale
 * is on.
 */
using UnityEngine;

/// <summary>
/// 战斗中的 HUD：它的按钮和金币条。任务按钮在有事可做时一直缩放提示。
/// </summary>
public class UI_PlayingUI : MonoBehaviour, UIBase
{
    public UIButton buttonPause;
    public UIButton buttonMission;
    // 武器轮盘
    public UI_PlayingUI_WeaponList uiWeaponList;

    // 任务按钮是否在缩放提示
    public bool isMissionScaling;

    void Start()
    {
        // Both buttons share one handler, which compares the clicked object against each button.
        UIEventListener.Get(buttonPause.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonMission.gameObject).onClick = ButtonOnClicked;
        ShowUICommon();
        uiWeaponList.InitItems();
    }

    private void ButtonOnClicked(GameObject button)
    {
        if (button == buttonPause.gameObject)
        {
            UI_Manage.GetInstance().uiPauseCreator.Show(UIWindows.PlayingUI);
        }
        else if (button == buttonMission.gameObject)
        {
            UI_Manage.GetInstance().uiReplayMissionCreator.Show((int)UIWindows.PlayingUI);
        }
    }

    void Update()
    {
        if (isMissionScaling)
        {
            // The scale swings between 0.9 and 1.1, about once every 1.05 s. It uses real time, so
            // it keeps pulsing while paused.
            float scale = 1f + 0.1f * Mathf.Sin(Time.realtimeSinceStartup * 6f);
            buttonMission.transform.localScale = Vector3.one * scale;
        }
    }

    public void SetMissionScale(bool scaling)
    {
        isMissionScaling = scaling;
        if (!scaling)
        {
            // Restores the normal size so the button is not left partway through a pulse.
            buttonMission.transform.localScale = Vector3.one;
        }
    }

    public void ShowUICommon()
    {
        UI_Manage.GetInstance().uiCommon.Show(UICommonType.Coin_Gem, CommonButtonClicked);
    }

    private void CommonButtonClicked(UICommonButtons button)
    {
        // The pressed button is passed as the message parameter.
        UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show, button);
    }

    public void EnableButtons()
    {
        buttonPause.isEnabled = true;
        buttonMission.isEnabled = true;
        uiWeaponList.EnableButtons();
    }

    public void DisableButtons()
    {
        buttonPause.isEnabled = false;
        buttonMission.isEnabled = false;
        uiWeaponList.DisableButtons();
    }

    // 点了轮盘上的一格武器：把它转到中间
    public void ButtonWeaponClicked(GameObject button)
    {
        // The clicked object may be a child of the item, so the item is found by searching its
        // parents.
        UI_PlayingUI_WeaponItem item = NGUITools.FindInParents<UI_PlayingUI_WeaponItem>(button);
        uiWeaponList.uiCenterOnChild.CenterOn(item.transform);
    }
}
