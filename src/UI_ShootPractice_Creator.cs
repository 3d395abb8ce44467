/*
 * Provides the single UI_ShootPractice instance on demand and forwards calls to it. Init adopts an
 * instance from this object's children by name, or otherwise builds one from the
 * UIPrefab/UI_ShootPractice resource through UICreator. Show runs Init first. Every other
 * forwarder skips the call when no instance exists, and in that case GetBetNumber returns 0. Hide
 * can also destroy the created UI when the creator's willDestroy flag is set.
 */
using UnityEngine;
 public class UI_ShootPractice_Creator : MonoBehaviour,UIBase {
	
	public UICreator creator = new UICreator();
	
	private string prefabName = "UI_ShootPractice";
	/// <summary>
	/// Static, so one lock covers every creator object.
	/// </summary>
	private static object _lock = new object();
	
	public void Init(){
        // Serializes the check and the creation, so two concurrent entries cannot both see no
        // instance and both create one.
        lock (_lock)
        {
			gameObject.active = true;
            if (MonoInstance<UI_ShootPractice>.instance == null)
            {
				int count = transform.childCount;
				bool finded = false;
				// Only direct children are searched, and the first one whose name matches exactly
				// becomes the instance.
				for(int i = 0 ;i < count ; i++){
					if(this.transform.GetChild(i).name.Equals(prefabName)){
						finded = true;
                        MonoInstance<UI_ShootPractice>.instance = transform.GetChild(i).GetComponent<UI_ShootPractice>();
						break;
					}
				}
				if(!finded){
                    // Reached only when no child matched.
                    creator.createUI(this.transform, "UIPrefab/" + prefabName);
				}
			}
		}
	}
	
	public void Show(object param){
		Init();
        MonoInstance<UI_ShootPractice>.instance.Show(param);
	}
	
	public void Hide(object param){
        if (MonoInstance<UI_ShootPractice>.instance != null)
        {
            MonoInstance<UI_ShootPractice>.instance.Hide(param);
		}
		// Destruction comes after the screen's own Hide, so that Hide still runs on a live
		// instance.
		if(creator.willDestroy){
			creator.destroyUI();
		}
		// The creator object itself is left active after each Hide.
		gameObject.active = true;
	}

	
	public void EnableButtons(){
		if(MonoInstance<UI_ShootPractice>.instance != null){
            MonoInstance<UI_ShootPractice>.instance.EnableButtons();
		}
	}
	
	public void DisableButtons()
	{
        if (MonoInstance<UI_ShootPractice>.instance != null)
        {
            MonoInstance<UI_ShootPractice>.instance.DisableButtons();
		}
	}


    public int GetBetNumber()
    {
        if (MonoInstance<UI_ShootPractice>.instance != null)
        {
            return MonoInstance<UI_ShootPractice>.instance.GetBetNumber();
        }
        // A result of 0 means no screen exists yet.
        return 0;
    }


    public void ShowShootingRound()
    {
        if (MonoInstance<UI_ShootPractice>.instance != null)
        {
            MonoInstance<UI_ShootPractice>.instance.ShowShootingRound();
        }
    }


    public void ShowHeadshot()
    {
        if (MonoInstance<UI_ShootPractice>.instance != null)
        {
            MonoInstance<UI_ShootPractice>.instance.ShowHeadshot();
        }
    }


    public void ResetRoundTimeLeft(float time)
    {
        if (MonoInstance<UI_ShootPractice>.instance != null)
        {
            MonoInstance<UI_ShootPractice>.instance.ResetRoundTimeLeft(time);
        }
    }


    public void SetRoundEnable(bool enable)
    {
        if (MonoInstance<UI_ShootPractice>.instance != null)
        {
            MonoInstance<UI_ShootPractice>.instance.SetRoundEnable(enable);
        }
    }

    public void ShowCombos()
    {
        if (MonoInstance<UI_ShootPractice>.instance != null)
        {
            MonoInstance<UI_ShootPractice>.instance.ShowCombos();
        }
    }

    public void ShowScoreAdd()
    {
        if (MonoInstance<UI_ShootPractice>.instance != null)
        {
            MonoInstance<UI_ShootPractice>.instance.ShowScoreAdd();
        }
    }

    public void UpdateScore()
    {
        if (MonoInstance<UI_ShootPractice>.instance != null)
        {
            MonoInstance<UI_ShootPractice>.instance.UpdateScore();
        }
    }


    public void SetCurrentWindow(ShootPracticeWindows window,
                                    UIWindows whichCallMe)
    {
        if (MonoInstance<UI_ShootPractice>.instance != null)
        {
            MonoInstance<UI_ShootPractice>.instance.SetCurrentWindow(window,
                                                                        whichCallMe);
        }
    }
	
}
