/*
 * Runs as the GameCtrl singleton: Awake creates the player and mission entities, whose base
 * constructor registers them with MessageDispatcher, and OnDestroy unregisters them. Static
 * helpers set Time.timeScale, Quit records the target scene in GameSceneCtrl and then loads it by
 * name, and UpdatePlayerProperty copies the current VIP row into the player's bonuses. The rest
 * are entry and exit steps for the three minigames, switching windows through UI_Manage creators.
 * Each passes on the whichCallMe stored in the minigame's UI parameters, so leaving restores the
 * HUD only when the HUD opened the game. Shoot practice rounds repeat through SpRoundStart and
 * SetRoundTimeOver until one is failed or given up.
 */
using UnityEngine;
using System.Collections;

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
        // A later Awake replaces the stored instance.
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
        // The enum name is used as the scene name, so each GameScenes value must match a scene.
        Application.LoadLevel(scene.ToString());
    }

    /// <summary>
    /// VIP 等级的加成写进玩家的属性加成。
    /// </summary>
    public void UpdatePlayerProperty()
    {
        VipDailyBonusOriData data = VipDailyBonusLoader.GetVipDailyBonusOriData(VipDailyBonusLoader.GetVipLevel());
        PropertyAdd propertyAdd = m_pCtrlPlayer.m_dMyCtrlPlayerData.m_dPropertyAdd;
        // Values overwrite the bonuses rather than add to them, so calling this again after a VIP
        // level change leaves only the new level's values.
        propertyAdd.FreeContinueTimes = data.free_continue_times;
        propertyAdd.GetMoreGold = data.more_gold;
        propertyAdd.Defence = data.defence;
    }

    // 21 点：从开始界面坐到牌桌前下注
    public void AcceptTwentyOneGame()
    {
        UI_Manage.GetInstance().uiTwentyOneCreator.SetCurrentWindow(TwentyOneWindows.Playing_Bet, UI_TwentyOne.instance.uiPara.whichCallMe);
    }

    // 21 点放弃：桌上的赌注不退，离开牌桌
    public void TwentyOneGameGiveUp()
    {
        Debug.Log("twenty-one: given up");
        TwentyOneGameOverLeave();
    }

    // 离开 21 点：关掉它的界面，是 HUD 打开的就把 HUD 的金币条和按钮还回去
    public void TwentyOneGameOverLeave()
    {
        UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_TwentyOne_Hide);
        RecoverPlayingUI(UI_TwentyOne.instance.uiPara.whichCallMe);
    }

    // 小游戏是 HUD 打开的，离开时 HUD 的金币条和按钮回来
    private void RecoverPlayingUI(UIWindows whichCallMe)
    {
        // For any other caller the HUD is left as it is.
        if (whichCallMe == UIWindows.PlayingUI)
        {
            UI_Manage.GetInstance().uiPlayingUICreator.ShowUICommon();
            UI_Manage.GetInstance().uiPlayingUICreator.EnableButtons();
        }
    }

    // 快速射击：付了押注，第一回合开始决斗
    public void AcceptDrawGame()
    {
        UI_QuickDraw_Creator creator = UI_Manage.GetInstance().uiQuickDrawCreator;
        // Round and win counts restart on every accept, including a retry after GameOver.
        QuickDrawCtrl.betNumber = creator.GetBetNumber();
        QuickDrawCtrl.currentRound = 1;
        QuickDrawCtrl.winNumber = 0;
        // 金币条只在投注界面显示
        UI_Manage.GetInstance().uiCommon.Hide(UICommonType.Coin_Gem);
        creator.SetCurrentWindow(QuickDrawWindows.Shooting, UI_QuickDraw.instance.uiPara.whichCallMe);
        creator.ShowShootingRound();
        // The music loops until QdGameOverLeave clears it; accepting again after a retry restarts
        // it from the beginning.
        AudioController.GetInstance().PlaySound(AudioName.game_draw_bgm, 1.0f);
    }

    // 决斗中放弃：直接结算
    public void QdShootingGiveUp()
    {
        UI_QuickDraw_Creator creator = UI_Manage.GetInstance().uiQuickDrawCreator;
        creator.SetMyJoystickEnable(false);
        // 放弃框答“是”后不会自己关上：这里关掉，它压的返回键监听也弹出
        UI_QuickDraw.instance.uiQdShooting.uiGiveUp.Hide(true);
        creator.SetCurrentWindow(QuickDrawWindows.GameOver, UI_QuickDraw.instance.uiPara.whichCallMe);
    }

    // 结算后再来一局：回到投注界面
    public void QdGameOverRetry()
    {
        UI_Manage.GetInstance().uiQuickDrawCreator.SetCurrentWindow(QuickDrawWindows.Ready2Enter, UI_QuickDraw.instance.uiPara.whichCallMe);
    }

    // 离开快速射击：关掉它的界面，HUD 回来
    public void QdGameOverLeave()
    {
        UI_Manage.GetInstance().uiQuickDrawCreator.SetMyJoystickEnable(false);
        UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_QuickDraw_Hide, null);
        // ClearMusic destroys the looping source, so the next AcceptDrawGame creates a fresh one.
        AudioController.GetInstance().ClearMusic(AudioName.game_draw_bgm);
        RecoverPlayingUI(UI_QuickDraw.instance.uiPara.whichCallMe);
    }

    // ---- 射击练习 ----

    // 押注已付：第一轮开始，金币条换成转视角的控件
    public void AcceptShootGame()
    {
        UI_ShootPractice_Creator creator = UI_Manage.GetInstance().uiShootPracticeCreator;
        // The bet is read from the bet window before that window is switched away.
        ShootPracticeCtrl.StartGame(creator.GetBetNumber());
        UI_Manage.GetInstance().uiCommon.Hide(UICommonType.Coin_Gem);
        creator.SetCurrentWindow(ShootPracticeWindows.Shooting, UI_ShootPractice.instance.uiPara.whichCallMe);
        // Runs as a coroutine on this component, so it stops if GameCtrl is destroyed.
        StartCoroutine(SpRoundStart());
    }

    // 一轮开始：显示第几轮和分数，倒计时从头走
    IEnumerator SpRoundStart()
    {
        UI_ShootPractice_Creator creator = UI_Manage.GetInstance().uiShootPracticeCreator;
        creator.UpdateScore();
        creator.ShowShootingRound();
        // 射击界面刚打开时还没跑 Start（计时器在那里建），等一帧
        yield return null;
        // The countdown restarts from RoundTime before round play is enabled, so the new round
        // does not begin with the old round's remaining time.
        creator.ResetRoundTimeLeft(ShootPracticeCtrl.RoundTime);
        creator.SetRoundEnable(true);
    }

    // 射击界面倒计时到 0：分数够了进下一轮，不够就结算
    public void SetRoundTimeOver(bool timeOver)
    {
        // Only a true value ends the round; false calls do nothing.
        if (!timeOver)
        {
            return;
        }
        if (ShootPracticeCtrl.IsRoundPassed())
        {
            // Round play is switched off first so the countdown cannot fire again during the frame
            // SpRoundStart waits.
            UI_Manage.GetInstance().uiShootPracticeCreator.SetRoundEnable(false);
            ShootPracticeCtrl.NextRound();
            StartCoroutine(SpRoundStart());
        }
        else
        {
            // A failed round ends the game the same way as giving up.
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
        creator.SetCurrentWindow(ShootPracticeWindows.GameOver, UI_ShootPractice.instance.uiPara.whichCallMe);
    }

    // 离开射击练习：关掉它的界面，HUD 的金币条和按钮回来
    public void SpGameOverLeave()
    {
        UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_ShootPractice_Hide);
        RecoverPlayingUI(UI_ShootPractice.instance.uiPara.whichCallMe);
    }
}
