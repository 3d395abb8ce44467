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
}
