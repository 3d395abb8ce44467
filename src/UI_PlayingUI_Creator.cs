/*
 * Forwards the HUD's pulse, shared-bar and button-enabling calls to the HUD. It also decides
 * whether the mission button should pulse, based on daily mission data.
 */
using UnityEngine;

/// <summary>
/// HUD 的入口。HUD 一直在场景里，不需要创建。
/// </summary>
public class UI_PlayingUI_Creator : MonoBehaviour, UIBase
{
    public UI_PlayingUI uiPlayingUI;

    // 打开任务按钮的缩放提示
    public void OpenButtonMissionScale()
    {
        uiPlayingUI.SetMissionScale(true);
    }

    // 有每日任务完成了而奖励没领时，任务按钮缩放提示
    public void CheckButtonMissionScale()
    {
        DailyMissionRealtimeData realtime = DailyMissionLoader.GetDailyMissionRealtimeData();
        bool waiting = false;
        // hasReward is indexed in step with curMissionID. Any finished mission whose reward is
        // unclaimed turns the pulse on. If there are none, the pulse is turned off and the
        // button's size is reset.
        for (int i = 0; i < realtime.curMissionID.Count; i++)
        {
            if (!realtime.hasReward[i] && DailyMissionLoader.IsDailyMissionFinished(realtime.curMissionID[i]))
            {
                waiting = true;
            }
        }
        uiPlayingUI.SetMissionScale(waiting);
    }

    public void ShowUICommon()
    {
        uiPlayingUI.ShowUICommon();
    }

    public void EnableButtons()
    {
        uiPlayingUI.EnableButtons();
    }

    public void DisableButtons()
    {
        uiPlayingUI.DisableButtons();
    }
}
