/*
 * Keeps one static reference per closed subclass to the most recently awakened object, and clears
 * it on destroy only if it still points there.
 */
using UnityEngine;

/// <summary>
/// 单例窗口的基类：Awake 时记下自己，销毁时清掉。创建器也会直接给 instance 赋值（收养已有的子物体）。
/// </summary>
public class MonoInstance<T> : MonoBehaviour where T : MonoInstance<T>
{
    public static T instance;

    protected virtual void Awake()
    {
        instance = (T)this;
    }

    protected virtual void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
