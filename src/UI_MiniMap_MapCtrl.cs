/*
 * Each frame turns the compass to the inverse of the target's local rotation and turns the player
 * icon to the player's heading. Show supplies the map texture and target, and SetPlayerInfo
 * supplies the player; the icon stays still until SetPlayerInfo is called.
 */
using UnityEngine;

public class UI_MiniMap_MapCtrl : MonoBehaviour
{
    private Transform targetTransform;

    public UITexture uiTexture;
    public Transform GuidSourceTrans;

    public Transform PlayerIcon;
    private Transform PlayerTrans;

    private Quaternion PlayerCorrectRotation;

    void Update()
    {
        //指南针方向 以“反向的targetTransform.rotation.y”为基准
        if(targetTransform != null)
            GuidSourceTrans.eulerAngles = -targetTransform.localEulerAngles;

        //玩家移动方向
        if (PlayerTrans != null)
        {
            // PlayerCorrectRotation is applied on top of the player's world rotation before
            // its yaw is read.
            Quaternion rotation = PlayerTrans.rotation * PlayerCorrectRotation;
            // Only the yaw is kept, negated, on the icon's Z axis; for example, a combined yaw of
            // 90 degrees gives a Z rotation of -90.
            PlayerIcon.localRotation = Quaternion.Euler(0.0f, 0.0f, -rotation.eulerAngles.y);
        }
        
    }

    public void UpdateTexture(RenderTexture texture)
    {
        uiTexture.mainTexture = texture;
    }

    public void Show(MiniMapUIParam miniParam)
    {
        UpdateTexture(miniParam.renderTexture);
        targetTransform = miniParam.tragetTransform;
    }

    public void SetPlayerInfo(Transform _playerTrans, Quaternion _correctRotation)
    {
        PlayerTrans = _playerTrans;
        PlayerCorrectRotation = _correctRotation;
    }

    public Transform GetPlayerTrans() { return PlayerTrans; }
    
    public Quaternion GetPlayerCorrectQuaternion() { return PlayerCorrectRotation; }
}
