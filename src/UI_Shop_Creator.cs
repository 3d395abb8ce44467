/*
 * Reads the player's current defence bonus from the player controller into a field and logs it,
 * each time UpdateVipDefence is called.
 */
using UnityEngine;

/// <summary>
/// 商店窗口的创建器。商店窗口不在这部分代码里：这里只有 VIP 窗口调用的防御刷新。
/// </summary>
public class UI_Shop_Creator : MonoBehaviour
{
    // 商店里显示的 VIP 防御加成
    private float vipDefence;

    public void UpdateVipDefence()
    {
        vipDefence = GameCtrl.GetInstance().m_pCtrlPlayer.m_dMyCtrlPlayerData.m_dPropertyAdd.Defence;
        Debug.Log("UI_Shop: VIP defence +" + vipDefence + " (the shop window is not in this code)");
    }
}
