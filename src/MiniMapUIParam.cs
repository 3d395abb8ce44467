/*
 * Carries the three minimap-opening values, set by the constructor in parameter order; the fields
 * stay public and can be changed later.
 */
using UnityEngine;

/// <summary>
/// 打开小地图的参数：地图的贴图、指南针跟着转的目标、是否显示提示图标。
/// </summary>
public class MiniMapUIParam
{
    public RenderTexture renderTexture;
    public Transform tragetTransform;
    public bool ShowIcons;

    public MiniMapUIParam(RenderTexture _renderTexture, Transform _tragetTransform, bool _showIcons)
    {
        renderTexture = _renderTexture;
        tragetTransform = _tragetTransform;
        ShowIcons = _showIcons;
    }
}
