/*
 * Uses the same find-or-create pattern for the rate prompt: Init reuses a child named UI_Rate or
 * instantiates UIPrefab/UI_Rate, and the other methods forward to UI_Rate.instance when it exists.
 * Hide tears down differently from the quick-draw creator.
 */
using UnityEngine;
public class UI_Rate_Creator : MonoBehaviour, UIBase
{
    public UICreator creator = new UICreator();
    private string prefabName = "UI_Rate";
    static System.Object _lock = new System.Object();
    public void Init()
    {
        lock (_lock)
        {
            gameObject.active = true;
            if (UI_Rate.instance == null)
            {
                int count = this.transform.childCount;
                bool contains = false;
                for (int i = 0; i < count; ++i)
                {
                    if (this.transform.GetChild(i).name.Equals(prefabName))
                    {
                        contains = true;
                        UI_Rate.instance = this.transform.GetChild(i).GetComponent<UI_Rate>();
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
        UI_Rate.instance.Show(param);
    }

    public void Hide(object param)
    {
        if (UI_Rate.instance != null)
        {
            UI_Rate.instance.Hide(param);
        }

        if (creator.willDestroy)
        {
            // UI_Rate.Hide only starts an animated hide, so before destroyUI this calls
            // AnimationOutFinished directly to deactivate the prompt at once. That call also plays
            // the word-hint disappear animation when the scene is in the fighting state.
            if (UI_Rate.instance != null)
            {
                UI_Rate.instance.AnimationOutFinished();
            }
            creator.destroyUI();
        }
        gameObject.active = true;
    }
    public void EnableButtons()
    {
        if (UI_Rate.instance != null)
        {
            UI_Rate.instance.EnableButtons();
        }
    }
    public void DisableButtons()
    {
        if (UI_Rate.instance != null)
        {
            UI_Rate.instance.DisableButtons();
        }
    }
}
