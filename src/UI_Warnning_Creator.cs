/*
 * Front for the warning popup, following the same pattern. Init, under a shared static lock,
 * adopts a child named like the prefab or creates the prefab. Show runs Init and forwards, and the
 * other methods forward only when the instance is set.
 */
using UnityEngine;

public class UI_Warnning_Creator : MonoBehaviour, UIBase  {
    public UICreator creator = new UICreator();
    private string prefabName = "UI_Warnning";
    
    // 多线程的时候
    static private System.Object _lock = new System.Object();
    public void Init()
    {
        lock (_lock)
        {
            gameObject.active = true;   // 不是 gameObject.activeInHierarchy = true;  !!!强制激活，否则刚开始的时候，每个Singleton对象所得到的instance都是null
            if (MonoInstance<UI_Warnning>.instance == null)
            {
                int childCount = transform.childCount;
                bool hasIt = false;
                // Scans direct children only; the first whose name matches is adopted without
                // creating anything.
                for (int i = 0; i < childCount; i++)
                {
                    if (transform.GetChild(i).name.Equals(prefabName))
                    {
                        hasIt = true;
                        
                        MonoInstance<UI_Warnning>.instance = transform.GetChild(i).GetComponent<UI_Warnning>();
                        
                        break;
                    }
                }
                
                if (!hasIt)
                {
                    creator.createUI(transform, "UIPrefab/" + prefabName);
                }
            }
        }
    }
    
    public void Show(object param)
    {
        Init();     // 做个冗余的设置
        
        MonoInstance<UI_Warnning>.instance.Show(param);
    }

    public void Hide(object param)
    {
        if (MonoInstance<UI_Warnning>.instance != null)
        {
            MonoInstance<UI_Warnning>.instance.Hide(param);
        }
        
        // On teardown the popup is deactivated at once, without waiting for the closing
        // animation's callback, before destroyUI runs.
        if (creator.willDestroy)
        {
            if (MonoInstance<UI_Warnning>.instance != null)
            {
                MonoInstance<UI_Warnning>.instance.AnimationOutFinished();
            }

            creator.destroyUI();
        }
        // Left active after every hide, including a teardown, so a later Init runs on an active
        // object.
        gameObject.active = true;   // 不是 gameObject.activeInHierarchy = true;  !!!强制激活，否则刚开始的时候，每个Singleton对象所得到的instance都是null
    }
    
    public void EnableButtons()
    {
        if (MonoInstance<UI_Warnning>.instance != null)
        {
            MonoInstance<UI_Warnning>.instance.EnableButtons();
        }
    }

    public void DisableButtons()
    {
        if (MonoInstance<UI_Warnning>.instance != null)
        {
            MonoInstance<UI_Warnning>.instance.DisableButtons();
        }
    }
}
