/*
 * Finds or creates the quick-draw UI on demand and forwards calls from the rest of the game to its
 * static instance. Show runs Init first, which reuses a child whose name is exactly UI_QuickDraw
 * or otherwise asks UICreator to instantiate the prefab from UIPrefab/UI_QuickDraw. Every other
 * forwarder checks UI_QuickDraw.instance for null, and when the UI has not been set up it does
 * nothing or returns a default.
 */
using UnityEngine;
public class UI_QuickDraw_Creator : MonoBehaviour, UIBase
{
    public UICreator creator = new UICreator();
    private string prefabName = "UI_QuickDraw";
    /// <summary>
    /// The lock is static, so one lock is shared by every UI_QuickDraw_Creator.
    /// </summary>
    static System.Object _lock = new System.Object();
    public void Init()
    {
        lock (_lock)
        {
            gameObject.active = true;
            if (UI_QuickDraw.instance == null)
            {
                int count = this.transform.childCount;
                bool contains = false;
                for (int i = 0; i < count; ++i)
                {
                    // The first child with the exact name wins; if that child has no UI_QuickDraw
                    // component, instance stays null, and because contains is true no prefab is
                    // created either.
                    if (this.transform.GetChild(i).name.Equals(prefabName))
                    {
                        contains = true;
                        UI_QuickDraw.instance = this.transform.GetChild(i).GetComponent<UI_QuickDraw>();
                        break;
                    }
                }
                if (!contains)
                {
                    creator.createUI(this.transform, "UIPrefab/" + prefabName);
                }
            }
        }
    }
    public void Show(object param)
    {
        Init();
        // Unlike the other forwarders, this call has no null check on instance.
        UI_QuickDraw.instance.Show(param);
    }

    public void Hide(object param)
    {
        if (UI_QuickDraw.instance != null)
        {
            UI_QuickDraw.instance.Hide(param);
        }

        // After hiding, the created UI is destroyed only when the creator's willDestroy flag is
        // set, and the creator object is left active either way.
        if (creator.willDestroy)
        {
            creator.destroyUI();
        }
        gameObject.active = true;
    }
    public void EnableButtons()
    {
        if (UI_QuickDraw.instance != null)
        {
            UI_QuickDraw.instance.EnableButtons();
        }
    }
    public void DisableButtons()
    {
        if (UI_QuickDraw.instance != null)
        {
            UI_QuickDraw.instance.DisableButtons();
        }
    }
    public int GetBetNumber()
    {
        if (UI_QuickDraw.instance != null)
        {
            return UI_QuickDraw.instance.GetBetNumber();
        }
        // A bet of 0 is the answer when the UI does not exist.
        return 0;
    }
    public PriceType GetBetType()
    {
        if (UI_QuickDraw.instance != null)
        {
            return UI_QuickDraw.instance.GetBetType();
        }
        // Gold is the fallback currency when no UI exists.
        return PriceType.Gold;
    }
    public void ShowShootingRound()
    {
        if (UI_QuickDraw.instance != null)
        {
            UI_QuickDraw.instance.ShowShootingRound();
        }
    }
    public void ShowShootingFire()
    {
        if (UI_QuickDraw.instance != null)
        {
            UI_QuickDraw.instance.ShowShootingFire();
        }
    }
    public void ShowReady()
    {
        if (UI_QuickDraw.instance != null)
        {
            UI_QuickDraw.instance.ShowReady();
        }
    }
    public void UpdateShowingState()
    {
        if (UI_QuickDraw.instance != null)
        {
            UI_QuickDraw.instance.UpdateShowingState();
        }
    }
    public void ShowShootingSuccess()
    {
        if (UI_QuickDraw.instance != null)
        {
            UI_QuickDraw.instance.ShowShootingSuccess();
        }
    }
    public void ShowShootingFailed()
    {
        if (UI_QuickDraw.instance != null)
        {
            UI_QuickDraw.instance.ShowShootingFailed();
        }
    }
    public void ShowMissShoot()
    {
        if (UI_QuickDraw.instance != null)
        {
            UI_QuickDraw.instance.ShowShootMiss();
        }
    }
    public void SetCanShootUiActive(bool enable)
    {
        if (UI_QuickDraw.instance != null)
        {
            UI_QuickDraw.instance.SetCanShootUiActive(enable);
        }
    }
    public void SetCanShootUiTarget(Transform target, Camera uiCamera, Camera mainCamera)
    {
        if (UI_QuickDraw.instance != null)
        {
            UI_QuickDraw.instance.SetCanShootUiTarget(target, uiCamera, mainCamera);
        }
    }
    public void SetCanShootUiCanShoot(bool canShoot)
    {
        if (UI_QuickDraw.instance != null)
        {
            UI_QuickDraw.instance.SetCanShootUiCanShoot(canShoot);
        }
    }
    public void SetMyJoystickEnable(bool enable)
    {
        if (UI_QuickDraw.instance != null)
        {
            UI_QuickDraw.instance.SetMyJoystickEnable(enable);
        }
    }
    /// <summary>
    /// The target window and the calling window are both passed through unchanged.
    /// </summary>
    public void SetCurrentWindow(QuickDrawWindows window, UIWindows whichCallMe)
    {
        if (UI_QuickDraw.instance != null)
        {
            UI_QuickDraw.instance.SetCurrentWindow(window, whichCallMe);
        }
    }
}
