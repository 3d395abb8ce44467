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

    // ---- 射击练习 ----

    // 押注已付：第一轮开始，金币条换成转视角的控件
    public void AcceptShootGame()
    {
        UI_ShootPractice_Creator creator = UI_Manage.GetInstance().uiShootPracticeCreator;
        ShootPracticeCtrl.StartGame(creator.GetBetNumber());
        UI_Manage.GetInstance().uiCommon.Hide(UICommonType.Coin_Gem);
        creator.SetCurrentWindow(ShootPracticeWindows.Shooting, UIWindows.ShootPracticeUI);
        StartCoroutine(SpRoundStart());
    }

    // 一轮开始：显示第几轮和分数，倒计时从头走
    System.Collections.IEnumerator SpRoundStart()
    {
        UI_ShootPractice_Creator creator = UI_Manage.GetInstance().uiShootPracticeCreator;
        creator.UpdateScore();
        creator.ShowShootingRound();
        // 射击界面刚打开时还没跑 Start（计时器在那里建），等一帧
        yield return null;
        creator.ResetRoundTimeLeft(ShootPracticeCtrl.RoundTime);
        creator.SetRoundEnable(true);
    }

    // 射击界面倒计时到 0：分数够了进下一轮，不够就结算
    public void SetRoundTimeOver(bool timeOver)
    {
        if (!timeOver)
        {
            return;
        }
        if (ShootPracticeCtrl.IsRoundPassed())
        {
            UI_Manage.GetInstance().uiShootPracticeCreator.SetRoundEnable(false);
            ShootPracticeCtrl.NextRound();
            StartCoroutine(SpRoundStart());
        }
        else
        {
            SpShootingGiveUp();
        }
    }

    // 射击中放弃（或这一轮没过）：停下倒计时，收起转视角的控件，结算
    public void SpShootingGiveUp()
    {
        UI_ShootPractice_Creator creator = UI_Manage.GetInstance().uiShootPracticeCreator;
        creator.SetRoundEnable(false);
        // 放弃框答“是”后不会自己关上：这里关掉，它压的返回键监听也弹出，不然下个窗口收不到返回键
        UI_ShootPractice.instance.uiSpShooting.uiGiveUp.Hide(true);
        UI_Manage.GetInstance().uiCommon.Hide(UICommonType.UICamerRotate);
        creator.SetCurrentWindow(ShootPracticeWindows.GameOver, UIWindows.ShootPracticeUI);
    }

    // 离开射击练习：关掉它的界面，HUD 的金币条和按钮回来
    public void SpGameOverLeave()
    {
        UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_ShootPractice_Hide);
        UI_Manage.GetInstance().uiPlayingUICreator.ShowUICommon();
        UI_Manage.GetInstance().uiPlayingUICreator.EnableButtons();
    }
}
