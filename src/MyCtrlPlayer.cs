using UnityEngine;

/// <summary>
/// VIP 等带来的属性加成。
/// </summary>
public class PropertyAdd
{
    public float FreeContinueTimes;   // 每天免费复活次数
    public float GetMoreGold;         // 多得金币的比例
    public float Defence;             // 防御加成
}

public class MyCtrlPlayerData
{
    public PropertyAdd m_dPropertyAdd = new PropertyAdd();
}

/// <summary>
/// 玩家控制的角色实体，处理给玩家的消息。
/// </summary>
public class MyCtrlPlayer : BaseGameEntity
{
    public MyCtrlPlayerData m_dMyCtrlPlayerData = new MyCtrlPlayerData();

    public override bool HandleMessage(FSMMessageType msgType, object extraInfo)
    {
        switch (msgType)
        {
            case FSMMessageType.MyCtrl_RecoverSuccess:
                // 复活：回到可控制状态
                Debug.Log("player: recovered, blood " + MyPlayerLoader.GetMyPlayerRealtimeData().current_blood);
                return true;
        }
        return false;
    }
}
