using UnityEngine;

public class UI_Rate : MonoInstance<UI_Rate>, UIBase
{
    public UI_AnimationCtrl uiAnimationCtrl;
    public UIButton buttonBack;
    public UIButton buttonRate;
    private bool hasSetScale = false;
	private void Start ()
    {
        UIEventListener.Get(buttonBack.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonRate.gameObject).onClick = ButtonOnClicked;
	}

    public void Show(object param)
    {
        GameDataSave.ShowedRate = true;
        GameCtrl.SetTimeScale(0f);
        if (!hasSetScale)
        {
            this.transform.localScale = Vector3.one;
            hasSetScale = true;
        }
        gameObject.SetActiveRecursively(true);
        EnableButtons();
        UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);
        uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale, null, AnimationOutFinished);
    }

    public void Hide(object param)
    {
        DisableButtons();
        UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);
        GameCtrl.RecoverTimeScale();
        uiAnimationCtrl.Hide(false);
    }
    public void AnimationOutFinished()
    {
        gameObject.SetActiveRecursively(false);
        if (GameSceneCtrl.GetCurrentSceneState() == SceneState.ForFighting)
        {
            UI_Manage.GetInstance().uiCommon.uiWordHints.PlayDisappearAni(MissionString.MissionAcceptPos, 4.0f);
        }
    }
    public void EnableButtons()
    {
        buttonBack.isEnabled = true;
        buttonRate.isEnabled = true;
    }
    public void DisableButtons()
    {
        buttonBack.isEnabled = false;
        buttonRate.isEnabled = false;
    }
    public void KeyEscapeClicked()
    {
        if (this.buttonBack.gameObject.active)
        {
            ButtonOnClicked(buttonBack.gameObject);
        }
    }
    void ButtonOnClicked(GameObject button)
    {
        // Play Click Sound
        if (button == buttonBack.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_close, 1f);
            Hide(null);
        }
        else if (button == buttonRate.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1f);
            Hide(null);
			#if UNITY_ANDROID
            AndroidUnityInteract.Rating();
			#else
			iOSUnityInteract.Rating();
			#endif
        }
        
    }
}
