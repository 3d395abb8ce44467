using UnityEngine;

public enum MiniMapHintsType
{
    MissionMainPos,
    MissionBranchPos,
    EnemyPos,
    DropItem,
    ArrivePos,
    ShootPractice,
    Dart,
    QuickDraw,
    TwentyOne,
    RideHorse,
}

/// <summary>
/// 小地图上一个提示的参数：类型、跟着的目标、编号（任务提示是任务的 ID）。
/// </summary>
public class MiniMapHintsParam
{
    public MiniMapHintsType hintsType;
    public Transform target;
    public int ID;

    public MiniMapHintsParam(MiniMapHintsType _hintsType, Transform _target, int _ID)
    {
        hintsType = _hintsType;
        target = _target;
        ID = _ID;
    }
}

/// <summary>
/// 小地图上的一个提示图标：跟着目标走，目标在小地图半径之外时停在边上，指着它的方向。
/// </summary>
public class UI_MiniMap_Icon : MonoBehaviour
{
    public MiniMapHintsType hintsType;
    [HideInInspector]
    public Transform followTarget;
    public int ID;

    private UI_MiniMap_IconCtrl iconCtrl;

    void Update()
    {
        Follow();
    }

    public void Show(UI_MiniMap_IconCtrl ctrl, MiniMapHintsParam param)
    {
        iconCtrl = ctrl;
        hintsType = param.hintsType;
        followTarget = param.target;
        ID = param.ID;
        Follow();
        // 未完成新手教学时主线提示不显示
        SetActive(hintsType != MiniMapHintsType.MissionMainPos || GameDataSave.HasPlayedTutorial);
    }

    public void Hide()
    {
        SetActive(false);
    }

    public void SetActive(bool enable)
    {
        gameObject.SetActiveRecursively(enable);
    }

    /// <summary>
    /// The target's place relative to the player the map was given, its ground offset (x, z) laid on
    /// the map's plane as local (x, y), no farther than localRadius. Example: radius 50 and a target
    /// 60, 80 away on the ground put the icon at (30, 40, 0).
    /// </summary>
    void Follow()
    {
        if (followTarget == null) return;
        Transform player = iconCtrl.uiMapCtrl.GetPlayerTrans();
        if (player == null) return;
        Vector3 offset = followTarget.position - player.position;
        Vector3 pos = new Vector3(offset.x, offset.z, 0f);
        float radius = iconCtrl.localRadius.localPosition.magnitude;
        if (pos.magnitude > radius)
        {
            pos = pos.normalized * radius;
        }
        transform.localPosition = pos;
    }
}
