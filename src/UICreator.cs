/*
 * Loads a prefab from Resources, copies it under a parent at local zero with unit scale, and
 * remembers the copy so destroyUI can remove it. Each createUI call replaces the remembered
 * object, so destroyUI removes only the latest copy.
 */
using UnityEngine;

/// <summary>
/// 创建和销毁一个窗口：从 Resources 载入预设，实例化到父物体下，名字和预设相同，
/// 这样创建器下次就能按名字找到它。
/// </summary>
public class UICreator
{
    // Hide 时是否销毁窗口
    public bool willDestroy = false;

    private GameObject uiObject;

    public GameObject createUI(Transform parent, string path)
    {
        GameObject prefab = (GameObject)Resources.Load(path);
        uiObject = (GameObject)Object.Instantiate(prefab);
        uiObject.name = prefab.name;
        // Setting the parent keeps the world position, which is why local position and scale are
        // reset after it.
        uiObject.transform.parent = parent;
        uiObject.transform.localPosition = Vector3.zero;
        uiObject.transform.localScale = Vector3.one;
        return uiObject;
    }

    public void destroyUI()
    {
        if (uiObject != null)
        {
            Object.Destroy(uiObject);
            uiObject = null;
        }
    }
}
