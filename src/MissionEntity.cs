/// <summary>
/// 任务实体，处理给任务系统的消息。
/// </summary>
public class MissionEntity : BaseGameEntity
{
    /// <summary>
    /// Only Mission_SmallGameWin is handled. Every other message returns false, and so does a win
    /// that doesn't match the received mission.
    /// </summary>
    public override bool HandleMessage(FSMMessageType msgType, object extraInfo)
    {
        switch (msgType)
        {
            case FSMMessageType.Mission_SmallGameWin:
                // 接着的任务是这个小游戏的任务时，任务成功（没有任务总控时没有任务可成功）
                if (MissionCtrl.GetInstance() == null)
                {
                    return false;
                }
                MissionOriData data = MissionCtrl.GetInstance().GetReceivedMissionOriData();
                // extraInfo must be a boxed MiniGameType, or the cast throws. The success window
                // opens only when the received mission has a SmallGame part for that same game.
                if (data != null && data.missionTypes.Contains(MissionType.SmallGame) && data.miniGame == (MiniGameType)extraInfo)
                {
                    UI_Manage.GetInstance().uiMissionRelateCreator.Show(new UIMissionRelatePara(MissionRelateWindows.MissionSuccess, UIWindows.PlayingUI));
                    return true;
                }
                return false;
        }
        return false;
    }
}
