/*
 * Runs the in-game pause menu. Show freezes time, records which window opened it, syncs the music
 * and sound toggles, pushes an escape handler and animates in. Once the tutorial is done and at
 * least 60 seconds have passed since the last full-screen ad, it also shows a small ad after a
 * short real-time wait. Buttons resume play, open the achievement or character screens through
 * UI_Manage messages, quit to a menu scene, or flip the saved music and sound flags. Hide reverses
 * Show's time scale and escape handler and animates out, and the end callback deactivates the
 * object.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class UI_Pause : MonoInstance<UI_Pause>, UIBase {
  public UI_AnimationCtrl uiAnimationCtrl;

  public UIButton buttonBack;// 返回游戏按钮
  public UIButton buttonAchevement;// 成就
  public UIButton buttonMainMenu;// 返回主页
  public UIButton buttonCharacters;// 角色/人物状态
  public UIButton buttonMusic;
  public UISprite spriteMusic;
  public UISprite spriteSound;
  public UIButton buttonSound;

  private UIWindows whichCallMe;
  public GameObject AchievementPoint;
  private bool buttonEnable;

  void Start() {
    UIEventListener.Get(buttonBack.gameObject).onClick = ButtonOnClicked;
    UIEventListener.Get(buttonAchevement.gameObject).onClick = ButtonOnClicked;
    UIEventListener.Get(buttonMainMenu.gameObject).onClick = ButtonOnClicked;
    UIEventListener.Get(buttonCharacters.gameObject).onClick = ButtonOnClicked;
    UIEventListener.Get(buttonMusic.gameObject).onClick = ButtonOnClicked;
    UIEventListener.Get(buttonSound.gameObject).onClick = ButtonOnClicked;
  }

  void Update() {
    if(!buttonEnable) {
      return;
    }
  }

  /// <summary>
  /// The transform is reset to unit scale only on the first Show; later Shows leave the scale as it
  /// is.
  /// </summary>
  private bool hasSetScale = false;
  // 显示暂停界面
  public void Show(object param) {

    // FEATUREVIEW:HIDE
    Adunion4Unity.Instance.HiddenVideoIcon();
    // ADUnion screen
    AdVedioCallBack.Instance.ShowDelayFullScreen("11");

    Debug.Log("+++ UI_Pause.Show(Object) : Void");
    GameCtrl.SetTimeScale(0f);

    // 首次显示时重置缩放
    if(!hasSetScale) {
      this.transform.localScale = Vector3.one;
      hasSetScale = true;
    }

    gameObject.SetActiveRecursively(true);

    // A null param keeps the window recorded by an earlier Show.
    if(param != null) {
      // param 是 UIWindows 枚举
      this.whichCallMe = (UIWindows)param;
    }
    EnableButtons();
    // UpdateState runs on every Show, so the toggle sprites and achievement badge match the saved
    // settings each time the menu opens.
    UpdateState();

    UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);
    uiAnimationCtrl.Show(UIAnimationType.Alpha_Scale,
      null, AnimationOutFinished);

    // FEATUREVIEW:SHOW
    AndroidUnityInteract.showFeatureView(AndroidUnityInteract.FeatureViewPosType.MIDDLE);

    // SHOW Pause ads
    // 教程未完成时不展示广告
    // 距上次全屏广告超过 60 秒才展示
    if(GameDataSave.HasPlayedTutorial && AndroidUnityInteract.GetShowFullScreenLastTimeDuration() >= 60f) {
      // 稍作延迟后再展示广告
      StartCoroutine(WaitingToShowAds());
    }
  }

  private IEnumerator WaitingToShowAds() {
    float startTime = Time.realtimeSinceStartup;
    // The wait uses realtimeSinceStartup because Show set the time scale to 0, and a scaled-time
    // wait such as WaitForSeconds would never finish. The loop yields once per frame until 0.1
    // seconds of real time pass.
    while(Time.realtimeSinceStartup - startTime < 0.1f) {
      yield return null;
    }
    AndroidUnityInteract.showFullScreenSmall();
  }

  public bool IsShowing() {
    // Stays true during the exit animation, until AnimationOutFinished deactivates the object.
    return gameObject.active;
  }

  public void Hide(object param) {
    
    // FEATUREVIEW:HIDE
    if(Adunion4Unity.needVideoIcon2) {
      Adunion4Unity.Instance.ShowVideoIcon2();
    }	
    
    Debug.Log("+++ UI_Pause.Hide(Object) : Void");
    // Buttons are disabled before the exit animation so that clicks during it do nothing.
    this.DisableButtons();
    GameCtrl.RecoverTimeScale();
    UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);

    // FEATUREVIEW:HIDE
    AndroidUnityInteract.hideFeatureView();

    uiAnimationCtrl.Hide(false);
  }

  // 几个按钮+音乐开关 + Music/Sound两个状态显示的sprite
  public void UpdateState() {
    if(GameDataSave.IsMusicOn) {
      buttonMusic.normalSprite = "BT_daKaiNiu";
      spriteMusic.spriteName = "BT_daKaiNiu";
    } else {
      buttonMusic.normalSprite = "BT_guanBiNiu";
      spriteMusic.spriteName = "BT_guanBiNiu";
    }

    if(GameDataSave.IsSFXOn) {
      buttonSound.normalSprite = "BT_daKaiNiu";
      spriteSound.spriteName = "BT_daKaiNiu";
    } else {
      buttonSound.normalSprite = "BT_guanBiNiu";
      spriteSound.spriteName = "BT_guanBiNiu";
    }

    // The achievement badge is refreshed only while the achievements button is active; otherwise
    // it keeps its last state.
    if(buttonAchevement.gameObject.active)
      this.AchievementPoint.SetActiveRecursively(AchievementLoader.GetCanReward());
  }

  public void AnimationOutFinished() {
    gameObject.SetActiveRecursively(false);
  }

  public void EnableButtons() {
    buttonEnable = true;
    buttonBack.isEnabled = true;
    buttonMainMenu.isEnabled = true;
    buttonCharacters.isEnabled = true;
    buttonMusic.isEnabled = true;
    buttonSound.isEnabled = true;
  }

  public void DisableButtons() {
    buttonEnable = false;
    buttonBack.isEnabled = false;
    buttonMainMenu.isEnabled = false;
    buttonCharacters.isEnabled = false;
    buttonMusic.isEnabled = false;
    buttonSound.isEnabled = false;
  }

  public void KeyEscapeClicked() {
    // Escape works only while the back button is active. The first press closes a small
    // full-screen ad if one is showing; otherwise it acts like tapping back.
    if(buttonBack.gameObject.active) {
      if(AndroidUnityInteract.isFullScreenSmallShowing()) {
        AndroidUnityInteract.hideFullScreenSmall();
      } else {
        this.ButtonOnClicked(buttonBack.gameObject);
      }
    }
  }

  private void ButtonOnClicked(GameObject button) {

    // 取消暂停广告
    AdVedioCallBack.Instance.CancelPauseAd();

    Debug.Log("+++ UI_pause.ButtonOnClicked(GameObject) : Void");
    // Back hides the menu through a UI_Manage message rather than by calling Hide here directly.
    if(button == buttonBack.gameObject) {
      AudioController.GetInstance().PlaySound(AudioName.ui_button_close, 1f);
      UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Pause_Hide, null);
    } else if(button == buttonAchevement.gameObject) {
      AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1f);
      UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Achievement_Show, UIWindows.Pause);
    } else if(button == buttonMainMenu.gameObject) {
      AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1f);
      UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Pause_Hide, null);
      // The time scale is set to 1 before quitting to a menu scene.
      GameCtrl.SetTimeScale(1f);

      // 低端机返回较轻量的场景
      if(GameSystemSetting.IsVeryBadPhone()) {
        GameCtrl.GetInstance().Quit(GameScenes.Bar, SceneState.ForUI);
      } else {
        GameCtrl.GetInstance().Quit(GameScenes.NoviceVillage, SceneState.ForUI);
      }
    } else if(button == buttonCharacters.gameObject) {
      AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1f);
      UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Character_Show, null);
    } else if(button == buttonMusic.gameObject) {
      AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1f);
      // Each toggle flips the saved flag, applies the change to AudioController, then redraws both
      // toggles through UpdateState.
      if(GameDataSave.IsMusicOn) {
        GameDataSave.IsMusicOn = false;
        AudioController.GetInstance().TurnOffMusic();
        this.UpdateState();
      } else {
        GameDataSave.IsMusicOn = true;
        AudioController.GetInstance().TurnOnMusic();
        this.UpdateState();
      }
    } else if(button == buttonSound.gameObject) {
      AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1f);
      if(GameDataSave.IsSFXOn) {
        GameDataSave.IsSFXOn = false;
        AudioController.GetInstance().TurnOffEffect();
        this.UpdateState();
      } else {
        GameDataSave.IsSFXOn = true;
        AudioController.GetInstance().TurnOnEffect();
        this.UpdateState();
      }
    }
  }
}
