/*
 * Runs the UI as one scene-wide instance. It holds the window creators and the shared UI, and
 * routes named messages to a creator's Hide along with an optional parameter. Windows push an
 * escape listener when they open and pop it when they close. Update calls only the most recently
 * pushed listener, so the escape key acts on the topmost open window.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 窗口编号，窗口打开时记下是谁打开了它。
/// </summary>
public enum UIWindows
{
    /// <summary>
    /// Windows are told which of these opened them, so they can return control to it.
    /// </summary>
    Pause,
    PlayingUI,
    MissionRelateUI,
    MissionRelateUI_MissionFailed,
    QuickDrawUI,
    ShootPracticeUI,
    TwentyOneUI,
}

public enum UI_Manage_Message
{
    UMM_Pause_Hide,
    UMM_Warnning_Hide,
    UMM_Achievement_Show,
    UMM_Character_Show,
    UMM_Store_Show,
    UMM_Shop_Show,
    UMM_SpecialOffer_Show,
    UMM_ReplayMission_Hide,
    UMM_QuickDraw_Hide,
    UMM_ShootPractice_Hide,
    UMM_TwentyOne_Hide,
    UMM_FreeReward_Show,
}

/// <summary>
/// UI 的总管：持有各个窗口的创建器和公共部分，转发窗口之间的消息，
/// 并把返回键交给最上层窗口的监听。
/// </summary>
public class UI_Manage : MonoBehaviour
{
    public delegate void InputEscapeLisener();

    /// <summary>
    /// Set in Awake and cleared in OnDestroy only if it still points to this object, so a newer
    /// instance is not wiped.
    /// </summary>
    private static UI_Manage instance;

    public UI_Common uiCommon;
    public UI_Pause_Creator uiPauseCreator;
    public UI_Warnning_Creator uiWarnningCreator;
    public UI_Rate_Creator uiRateCreator;
    public UI_PlayingUI_Creator uiPlayingUICreator;
    public UI_Shop_Creator uiShopCreator;
    public UI_MissionRelate_Creator uiMissionRelateCreator;
    public UI_ReplayMission_Creator uiReplayMissionCreator;
    public UI_TwentyOne_Creator uiTwentyOneCreator;
    public UI_QuickDraw_Creator uiQuickDrawCreator;
    public UI_ShootPractice_Creator uiShootPracticeCreator;

    // 返回键监听的栈，只有栈顶收到返回键
    private List<InputEscapeLisener> escapeLiseners = new List<InputEscapeLisener>();

    public static UI_Manage GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    void Update()
    {
        // Does nothing when no listener has been pushed.
        if (Input.GetKeyDown(KeyCode.Escape) && escapeLiseners.Count > 0)
        {
            escapeLiseners[escapeLiseners.Count - 1]();
        }
    }

    /// <summary>
    /// Duplicates are allowed. Every push needs its own pop.
    /// </summary>
    public void PushInputEscapeLisener(InputEscapeLisener lisener)
    {
        escapeLiseners.Add(lisener);
    }

    /// <summary>
    /// 调用者弹出时传的是同一方法的新委托，所以按相等移除最上面的那个。
    /// </summary>
    public void PopInputEscapeLisener(InputEscapeLisener lisener)
    {
        // Delegates for the same method and target compare equal, so a freshly built delegate
        // still finds the one that was pushed. Only the topmost match is removed, and a missing
        // one is ignored.
        int index = escapeLiseners.LastIndexOf(lisener);
        if (index >= 0)
        {
            escapeLiseners.RemoveAt(index);
        }
    }

    /// <summary>
    /// The parameter is passed through unchanged to the creator's Hide.
    /// </summary>
    public void HandleMessage(UI_Manage_Message message, object param = null)
    {
        switch (message)
        {
            case UI_Manage_Message.UMM_Pause_Hide:
                uiPauseCreator.Hide(param);
                break;
            case UI_Manage_Message.UMM_Warnning_Hide:
                uiWarnningCreator.Hide(param);
                break;
            case UI_Manage_Message.UMM_TwentyOne_Hide:
                uiTwentyOneCreator.Hide(param);
                break;
            case UI_Manage_Message.UMM_QuickDraw_Hide:
                uiQuickDrawCreator.Hide(param);
                break;
            case UI_Manage_Message.UMM_ReplayMission_Hide:
                uiReplayMissionCreator.Hide(param);
                break;
            case UI_Manage_Message.UMM_ShootPractice_Hide:
                uiShootPracticeCreator.Hide(param);
                break;
            // Messages without a case, such as the show messages, only write a log line.
            default:
                // 成就、角色、商店等窗口不在这部分代码里
                Debug.Log("UI_Manage: " + message + " (" + param + "): that window is not in this code");
                break;
        }
    }
}
