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
            finishRound = Mathf.Max(finishRound, num);
        }
        else
        {
            finishRound += num;
        }
    }

    public void SetMaxComboNum(int num)
    {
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
}
