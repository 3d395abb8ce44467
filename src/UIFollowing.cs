/*
 * Keeps this UI object over a 3D target. LateUpdate runs after every Update, then projects the
 * target through the main camera to the screen and back through the UI camera into UI space.
 * SetTarget must give both cameras along with any non-null target.
 */
using UnityEngine;

/// <summary>
/// 让一个界面控件停在 3D 目标的屏幕位置上：主摄像机算出目标的屏幕点，UI 摄像机把它换回界面坐标。
/// </summary>
public class UIFollowing : MonoBehaviour
{
    private Transform target;
    private Camera uiCamera;
    private Camera mainCamera;

    public void SetUIFollowActive(bool enable)
    {
        gameObject.SetActiveRecursively(enable);
    }

    public void SetTarget(Transform _target, Camera _uiCamera, Camera _mainCamera)
    {
        target = _target;
        uiCamera = _uiCamera;
        mainCamera = _mainCamera;
        Follow();
    }

    void LateUpdate()
    {
        Follow();
    }

    private void Follow()
    {
        if (target == null)
        {
            return;
        }
        Vector3 screenPos = mainCamera.WorldToScreenPoint(target.position);
        Vector3 pos = uiCamera.ScreenToWorldPoint(screenPos);
        // The object keeps its own depth, and only x and y follow the target.
        pos.z = transform.position.z;
        transform.position = pos;
    }
}
