using UnityEngine;

/// <summary>
/// 重玩任务列表（UI_ReplayMission、UI_ReplayMission_Creator.cs）还没接进来之前的替身：放弃任务的界面
/// 要刷新这个列表。列表没打开过时真的 UpdateState 什么也不做，这里也一样。
/// 接入 UI_ReplayMission_Creator.cs 时删掉这个文件。
/// </summary>
public class UI_ReplayMission_Creator : MonoBehaviour
{
    public void UpdateState()
    {
        Debug.Log("UI_ReplayMission_Creator: the replay list is not in this code yet, nothing to refresh");
    }
}
