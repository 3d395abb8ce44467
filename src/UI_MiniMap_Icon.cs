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
    /// The target's place relative to the controller, on the ground (y 0), no farther from it than
    /// localRadius is. Example: radius 50 and a target at (60, 0, 80) put the icon at (30, 0, 40).
    /// </summary>
    void Follow()
    {
        if (followTarget == null) return;
        Vector3 pos = iconCtrl.transform.InverseTransformPoint(followTarget.position);
        pos.y = 0f;
        float radius = iconCtrl.localRadius.localPosition.magnitude;
        if (pos.magnitude > radius)
        {
            pos = pos.normalized * radius;
        }
        transform.localPosition = pos;
    }
}
