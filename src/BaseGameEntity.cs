/// <summary>
/// 能收消息的实体，创建时登记到 MessageDispatcher，ID 从 0 依次分配。
/// </summary>
public abstract class BaseGameEntity
{
    private static int nextValidID = 0;

    private int m_ID;

    protected BaseGameEntity()
    {
        // IDs only grow, so an ID is never handed out twice, even after RemoveEntity.
        m_ID = nextValidID++;
        // Registration runs before the derived constructor's body.
        MessageDispatcher.Instance.RegisterEntity(this);
    }

    public int ID()
    {
        return m_ID;
    }

    public abstract bool HandleMessage(FSMMessageType msgType, object extraInfo);
}
