using UnityEngine;

/// <summary>
/// 游戏的总控：时间缩放、退出到别的场景，以及小游戏和玩家的入口。
/// </summary>
public class GameCtrl : MonoBehaviour
{
    private static GameCtrl instance;

    public MyCtrlPlayer m_pCtrlPlayer;
    public MissionEntity m_MissionEntity;

    // 正常速度
    private const float NormalTimeScale = 1f;

    public static GameCtrl GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        m_pCtrlPlayer = new MyCtrlPlayer();
        m_MissionEntity = new MissionEntity();
    }

    void OnDestroy()
    {
        MessageDispatcher.Instance.RemoveEntity(m_pCtrlPlayer);
        MessageDispatcher.Instance.RemoveEntity(m_MissionEntity);
        if (instance == this)
        {
            instance = null;
        }
    }

    public static void SetTimeScale(float scale)
    {
        Time.timeScale = scale;
    }

    // 恢复正常速度
    public static void RecoverTimeScale()
    {
        Time.timeScale = NormalTimeScale;
    }

    public void Quit(GameScenes scene, SceneState state)
    {
        GameSceneCtrl.SetCurrentScene(scene, state);
        Application.LoadLevel(scene.ToString());
    }

    /// <summary>
    /// VIP 等级的加成写进玩家的属性加成。
    /// </summary>
    public void UpdatePlayerProperty()
    {
        VipDailyBonusOriData data = VipDailyBonusLoader.GetVipDailyBonusOriData(VipDailyBonusLoader.GetVipLevel());
        PropertyAdd propertyAdd = m_pCtrlPlayer.m_dMyCtrlPlayerData.m_dPropertyAdd;
        propertyAdd.FreeContinueTimes = data.free_continue_times;
        propertyAdd.GetMoreGold = data.more_gold;
        propertyAdd.Defence = data.defence;
    }
}
