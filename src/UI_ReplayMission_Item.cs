/*
 * Shows one mission in the replay list, with its title and a finished mark. The unlock type
 * chooses which title table and which loader are used, and UpdateState can be called again later
 * to refresh against current data.
 */
using UnityEngine;

/// <summary>
/// 重玩任务列表里的一项：任务名，完成了的任务显示完成标记。
/// </summary>
public class UI_ReplayMission_Item : MonoBehaviour
{
    public UILabel labelTitle;
    public GameObject objectFinished;

    private int missionID;
    /// <summary>
    /// Chooses the branch in UpdateState. The ID is an index into that type's title table.
    /// </summary>
    private MissionUnlockType missionUnlockType;

    public void Show(int id, MissionUnlockType type)
    {
        missionID = id;
        missionUnlockType = type;
        gameObject.SetActiveRecursively(true);
        UpdateState();
    }

    // 按任务现在的数据刷新任务名和完成标记
    public void UpdateState()
    {
        bool finished = false;
        // Any other type leaves the title unchanged and hides the finished mark.
        switch (missionUnlockType)
        {
            case MissionUnlockType.Main:
                labelTitle.text = MissionString.MissionMainTitle[missionID];
                finished = MissionMainLoader.GetMissionMainRealData(missionID).hasFinished;
                break;
            case MissionUnlockType.Branch:
                labelTitle.text = MissionString.MissionBranchTitle[missionID];
                finished = MissionBranchLoader.IfMissionFinished(missionID);
                break;
            case MissionUnlockType.Daily:
                labelTitle.text = MissionString.DailyMissionTitle[missionID];
                finished = DailyMissionLoader.IsDailyMissionFinished(missionID);
                break;
        }
        objectFinished.SetActiveRecursively(finished);
    }
}
