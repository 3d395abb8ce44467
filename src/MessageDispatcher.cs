/*
 * Keeps one shared map from entity ID to entity: registering an ID again replaces the earlier
 * entity, and removing an absent ID does nothing. DispatchMsg ignores delay and calls
 * HandleMessage at once, discarding its result; an unknown receiver is logged and the message
 * dropped.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 把消息交给按 ID 登记的实体。代码只用延迟 0 或 -1 发送，都立刻送达。
/// </summary>
public class MessageDispatcher
{
    public static readonly MessageDispatcher Instance = new MessageDispatcher();

    private Dictionary<int, BaseGameEntity> entities = new Dictionary<int, BaseGameEntity>();

    public void RegisterEntity(BaseGameEntity entity)
    {
        entities[entity.ID()] = entity;
    }

    public void RemoveEntity(BaseGameEntity entity)
    {
        entities.Remove(entity.ID());
    }

    public void DispatchMsg(float delay, int receiverID, FSMMessageType msgType, object extraInfo = null)
    {
        BaseGameEntity receiver;
        if (!entities.TryGetValue(receiverID, out receiver))
        {
            Debug.Log("MessageDispatcher: no entity " + receiverID + " for " + msgType);
            return;
        }
        receiver.HandleMessage(msgType, extraInfo);
    }
}
