/*
 * Front for the VIP window. Init adopts a child named like the prefab or creates the prefab, and
 * the other methods forward to MonoInstance<UI_VipWindow>.instance when it is set. Show forwards
 * straight after Init, so it relies on Init leaving an instance in place.
 */
using UnityEngine;

public class UI_VipWindow_Creator : MonoBehaviour, UIBase
{
    public UICreator creator = new UICreator();
    private string prefabName = "UI_VipWindow";
    
    // 多线程的时候
    static private System.Object _lock = new System.Object();
    public void Init()
    {
        lock (_lock)
        {
            gameObject.active = true;   // 不是 gameObject.activeInHierarchy = true;  !!!强制激活，否则刚开始的时候，每个Singleton对象所得到的instance都是null
            if (MonoInstance<UI_VipWindow>.instance == null)
            {
                int childCount = transform.childCount;
                bool hasIt = false;
                for (int i = 0; i < childCount; i++)
                {
                    // Only direct children are checked, and the first with a matching name is
                    // adopted without creating anything.
                    if (transform.GetChild(i).name.Equals(prefabName))
                    {
                        hasIt = true;
                        
                        MonoInstance<UI_VipWindow>.instance = transform.GetChild(i).GetComponent<UI_VipWindow>();
                        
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
        
        MonoInstance<UI_VipWindow>.instance.Show(param);
    }
    
    public void Hide(object param)
    {
        if (MonoInstance<UI_VipWindow>.instance != null)
        {
            MonoInstance<UI_VipWindow>.instance.Hide(param);
        }
        
        // When the UI is to be destroyed, it is deactivated at once instead of waiting for the
        // closing animation's callback, and then torn down.
        if (creator.willDestroy)
        {
            if (MonoInstance<UI_VipWindow>.instance != null)
            {
                MonoInstance<UI_VipWindow>.instance.AnimationOutFinished();
            }

            creator.destroyUI();
        }
        // Runs after a teardown as well, so the next Init starts from an active object.
        gameObject.active = true;   // 不是 gameObject.activeInHierarchy = true;  !!!强制激活，否则刚开始的时候，每个Singleton对象所得到的instance都是null
    }
    
    public void EnableButtons()
    {
        if (MonoInstance<UI_VipWindow>.instance != null)
        {
            MonoInstance<UI_VipWindow>.instance.EnableButtons();
        }
    }

    public void DisableButtons()
    {
        if (MonoInstance<UI_VipWindow>.instance != null)
        {
            MonoInstance<UI_VipWindow>.instance.DisableButtons();
        }
    }
}
