/// <summary>
/// 实体之间的消息。
/// </summary>
public enum FSMMessageType
{
    /// <summary>
    /// Delivered by MessageDispatcher.DispatchMsg to the receiver's HandleMessage, with an optional
    /// extra object.
    /// </summary>
    MyCtrl_RecoverSuccess,
    MyCtrl_TwentyOneFinishBet,
    MyCtrl_TwentyOneHit,
    MyCtrl_TwentyOneStand,
    MyCtrl_TwentyOneDouble,
    MyCtrl_TwentyOneInsuranceYes,
    MyCtrl_TwentyOneInsuranceNo,
    MyCtrl_TwentyOneRetry,
    Mission_SmallGameWin,
}
