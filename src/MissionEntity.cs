using UnityEngine;

/// <summary>
/// 任务实体，处理给任务系统的消息。
/// </summary>
public class MissionEntity : BaseGameEntity
{
    public override bool HandleMessage(FSMMessageType msgType, object extraInfo)
    {
        switch (msgType)
        {
            case FSMMessageType.Mission_SmallGameWin:
                return false;
        }
        return false;
    }
}
