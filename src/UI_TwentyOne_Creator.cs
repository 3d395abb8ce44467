/*
 * Front for the twenty-one window: it finds or creates the UI_TwentyOne instance under its own
 * transform and forwards calls to it. Init adopts a child named like the prefab and creates the
 * prefab only when no such child exists. Show always runs Init before forwarding. The other
 * forwarding methods do nothing when no instance is set, and GetBetType then returns
 * PriceType.Null.
 */
using UnityEngine;

public class UI_TwentyOne_Creator : MonoBehaviour, UIBase {
    public UICreator creator = new UICreator();
    private string prefabName = "UI_TwentyOne";

    // 多线程的时候
    static private System.Object _lock = new System.Object();
    public void Init()
    {
		lock (_lock)
		{
        gameObject.active = true;   // 不是 gameObject.activeInHierarchy = true;  !!!强制激活，否则刚开始的时候，每个Singleton对象所得到的instance都是null
        if (MonoInstance<UI_TwentyOne>.instance == null)
        {
            int childCount = transform.childCount;
            bool hasIt = false;
            // Only direct children are checked, and the first whose name equals prefabName is
            // adopted.
            for (int i = 0; i < childCount; i++)
            {
                if (transform.GetChild(i).name.Equals(prefabName))
                {
                    hasIt = true;

                    MonoInstance<UI_TwentyOne>.instance = transform.GetChild(i).GetComponent<UI_TwentyOne>();

                    break;
                }
            }

            if (!hasIt)
            {
                // Creates the prefab under this transform from the UIPrefab resource path.
                creator.createUI(transform, "UIPrefab/" + prefabName);
            }
        }
		}
    }

    public void Show(object param)
    {
        Init(); // 做个冗余的设置

        MonoInstance<UI_TwentyOne>.instance.Show(param);
    }


    public void SetCurrentWindow(TwentyOneWindows window, UIWindows whichCallMe)
    {
        if (MonoInstance<UI_TwentyOne>.instance != null)
        {
            MonoInstance<UI_TwentyOne>.instance.SetCurrentWindow(window, whichCallMe);
        }
    }

    public void Hide(object param)
    {
        if (MonoInstance<UI_TwentyOne>.instance != null)
        {
            MonoInstance<UI_TwentyOne>.instance.Hide(param);
        }

        // After hiding, the created UI is torn down only when the creator is marked to destroy it.
        if (creator.willDestroy)
        {
            creator.destroyUI();
        }
        gameObject.active = true;   // 不是 gameObject.activeInHierarchy = true;  !!!强制激活，否则刚开始的时候，每个Singleton对象所得到的instance都是null
    }

    public void EnableButtons()
    {
        if (MonoInstance<UI_TwentyOne>.instance != null)
        {
            MonoInstance<UI_TwentyOne>.instance.EnableButtons();
        }
    }

    public void DisableButtons()
    {
        if (MonoInstance<UI_TwentyOne>.instance != null)
        {
            MonoInstance<UI_TwentyOne>.instance.DisableButtons();
        }
    }

    public void UpdateScore(bool Finish)
    {
        if (MonoInstance<UI_TwentyOne>.instance != null)
        {
            MonoInstance<UI_TwentyOne>.instance.UpdateScore(Finish);
        }
    }

    public void SetWindowState(TwentyOneWindowState state)
    {
        if (MonoInstance<UI_TwentyOne>.instance != null)
        {
            MonoInstance<UI_TwentyOne>.instance.SetWindowState(state);
        }
    }

    public PriceType GetBetType()
    {
        if (MonoInstance<UI_TwentyOne>.instance != null)
        {
            return MonoInstance<UI_TwentyOne>.instance.GetBetType();
        }

        // Signals that there is no window to ask.
        return PriceType.Null;
    }

    public void ShowBlackjack()
    {
        if (MonoInstance<UI_TwentyOne>.instance != null)
        {
            MonoInstance<UI_TwentyOne>.instance.ShowBlackjack();
        }
    }

    public void ShowBust()
    {
        if (MonoInstance<UI_TwentyOne>.instance != null)
        {
            MonoInstance<UI_TwentyOne>.instance.ShowBust();
        }
    }
}
