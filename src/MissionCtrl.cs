/*
 * Tracks the mission the player has taken and this run's progress. Received state and IDs go to
 * GameDataSave, and finished flags go to the main and branch loaders' in-memory real data. The
 * run's challenge counters live in two objects, replaced by fresh ones whenever a mission is
 * accepted, retried, dropped or finished. When both the branch and main flags are set, the branch
 * mission is used, for success and for lookups alike. The static navigation fields hold a request
 * to go to a mission and are cleared only by Reset.
 */
using System.Collections.Generic;
using UnityEngine;

public enum MissionUnlockType
{
    Main,
    Branch,
    Daily,
}

/// <summary>
/// 这一次任务过程中的特殊挑战数据。
/// </summary>
public class MissionSpecialData
{
    public int winGoldNumber;
    public int finishRound;
    public int maxComboNum;

    public void AddWinGoldNumber(int num)
    {
        winGoldNumber += num;
    }

    // isMax 为 true 时记最多的轮数，否则累加
    public void AddFinishRound(int num, bool isMax)
    {
        if (isMax)
        {
            // With finishRound 3 and num 2, isMax keeps 3 while adding gives 5.
            finishRound = Mathf.Max(finishRound, num);
        }
        else
        {
            finishRound += num;
        }
    }

    public void SetMaxComboNum(int num)
    {
        // Keeps the highest combo seen; lower values are ignored.
        maxComboNum = Mathf.Max(maxComboNum, num);
    }
}

/// <summary>
/// 这一次任务过程中的数据。
/// </summary>
public class MissionData
{
    public int QuickDrawCurrentRounds;
    public int ShootPracticeCurrentRounds;
}

/// <summary>
/// 任务的总控：接受、重试、完成、失败，以及导航到某个任务。
/// </summary>
public class MissionCtrl : MonoBehaviour
{
    private static MissionCtrl instance;

    // 是否要导航到某个任务，以及那个任务
    public static bool ShouldNavMission = false;
    public static MissionUnlockType NavMissionType = MissionUnlockType.Main;
    public static int NavMissionID = 0;

    public MissionSpecialData m_dMissionSpecialData = new MissionSpecialData();
    public MissionData m_dMissionData = new MissionData();

    public static MissionCtrl GetInstance()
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

    // 接任务：记下接了的任务，这一次任务的数据从头算
    public void AcceptMission(MissionUnlockType type, int id)
    {
        // Daily sets no flag here; only the run data is cleared.
        switch (type)
        {
            case MissionUnlockType.Main:
                // The branch flag is left as it is, so an already received branch mission still
                // takes precedence.
                GameDataSave.ReceivedCurMissionMain = true;
                GameDataSave.MissionMainID = id;
                break;
            case MissionUnlockType.Branch:
                GameDataSave.ReceivedCurMissionBranch = true;
                GameDataSave.MissionBranchID = id;
                break;
        }
        ClearRunData();
        Debug.Log("mission: accepted " + type + " " + id);
    }

    // 重来：接着的任务从头开始，玩家满血
    public void RetryMission()
    {
        ClearRunData();
        MyPlayerRealtimeData player = MyPlayerLoader.GetMyPlayerRealtimeData();
        // Blood is restored in the realtime data first, then the HUD redraws from it.
        player.current_blood = player.max_blood;
        UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateBlood();
        Debug.Log("mission: retry");
    }

    // 任务失败或放弃：不再接着这个任务
    public void MissionFailedClear()
    {
        // Both flags are cleared whichever mission was taken; the stored IDs are kept.
        GameDataSave.ReceivedCurMissionMain = false;
        GameDataSave.ReceivedCurMissionBranch = false;
        ClearRunData();
        Debug.Log("mission: dropped");
    }

    // 当前主线任务换成表里第一个还没完成的主线任务（都完成了就不变）
    public void InitNextMission()
    {
        List<int> ids = MissionMainLoader.GetMissionKindIDs();
        // For IDs 0, 1, 2 with only 0 finished, the main mission becomes 1.
        for (int i = 0; i < ids.Count; i++)
        {
            if (!MissionMainLoader.GetMissionMainRealData(ids[i]).hasFinished)
            {
                GameDataSave.MissionMainID = ids[i];
                break;
            }
        }
        Debug.Log("mission: next main mission " + GameDataSave.MissionMainID);
    }

    // 任务成功：接着的任务（支线优先，和成功界面一样）记为完成，不再接着
    public void MissionSuccessClear()
    {
        if (GameDataSave.ReceivedCurMissionBranch)
        {
            MissionBranchLoader.GetMissionBranchRealData(GameDataSave.MissionBranchID).hasFinished = true;
            GameDataSave.ReceivedCurMissionBranch = false;
        }
        else
        {
            // This branch also runs when no mission was received, marking the stored main ID
            // finished.
            MissionMainLoader.GetMissionMainRealData(GameDataSave.MissionMainID).hasFinished = true;
            GameDataSave.ReceivedCurMissionMain = false;
        }
        ClearRunData();
        Debug.Log("mission: finished");
    }

    // 再玩一次刚完成的任务：重新接它
    public void ReplayMission(MissionUnlockType type, int id)
    {
        Debug.Log("mission: replay " + type + " " + id);
        AcceptMission(type, id);
    }

    // 这一次任务的数据是否达到了挑战的数。失败界面传 isFailed = true，比较方法一样
    public bool CheckSpecialFinished(SpecialMission special, int para, bool isFailed)
    {
        // For example, winGoldNumber 300 against para 300 passes; a value outside these three
        // cases gives false.
        switch (special)
        {
            case SpecialMission.WinGoldNumber:
                return m_dMissionSpecialData.winGoldNumber >= para;
            case SpecialMission.FinishRound:
                return m_dMissionSpecialData.finishRound >= para;
            case SpecialMission.MaxComboNum:
                return m_dMissionSpecialData.maxComboNum >= para;
        }
        return false;
    }

    public bool IsInMissionKillAllPeople()
    {
        MissionOriData data = GetReceivedMissionOriData();
        // False when no mission is received.
        return data != null && data.missionTypes.Contains(MissionType.KillAllPeople);
    }

    // 接着的任务的表数据，支线优先（和成功界面一样）；没接任务时为 null
    public MissionOriData GetReceivedMissionOriData()
    {
        if (GameDataSave.ReceivedCurMissionBranch)
        {
            return MissionBranchLoader.GetMissionBranchOriData(GameDataSave.MissionBranchID);
        }
        if (GameDataSave.ReceivedCurMissionMain)
        {
            return MissionMainLoader.GetMissionOriData(GameDataSave.MissionMainID);
        }
        return null;
    }

    public static void AddPlayerGoods(DropGoodsType type, int num)
    {
        switch (type)
        {
            case DropGoodsType.Gold:
                GameDataSave.AddGold(num);
                break;
            case DropGoodsType.Gem:
                GameDataSave.AddGem(num);
                break;
        }
        // The money display refreshes after either currency change.
        UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();
    }

    private void ClearRunData()
    {
        // Fresh objects replace the old ones, so code that kept a reference to the old data still
        // sees the old values.
        m_dMissionSpecialData = new MissionSpecialData();
        m_dMissionData = new MissionData();
    }

    public static void Reset()
    {
        // Only the navigation request is cleared; run data and the instance stay.
        ShouldNavMission = false;
        NavMissionType = MissionUnlockType.Main;
        NavMissionID = 0;
    }
}
