/*
 * Lazily provides the UI_Pause panel. Init activates this holder. If no UI_Pause singleton exists,
 * it adopts a child named like the prefab or has the UICreator build one from the UIPrefab path.
 * Show runs Init first. The other calls forward only when the singleton exists, and before that
 * IsShowing returns false.
 */
using UnityEngine;

public class UI_Pause_Creator : MonoBehaviour, UIBase {
  // 控制UI创建和销毁的接口实例
  public UICreator creator = new UICreator();
  // 预设路径
  private string prefabName = "UI_Pause";

  private static object _lock = new object();

  public void Init() {
    lock(_lock) {
      // 创建UI，如果单例不存在
      gameObject.active = true;
      if(MonoInstance<UI_Pause>.instance == null) {
        int childCount = transform.childCount;
        bool hasIt = false;
        for(int i = 0; i < childCount; i++) {
          if(transform.GetChild(i).name.Equals(prefabName)) {
            hasIt = true;
            MonoInstance<UI_Pause>.instance = transform.GetChild(i).GetComponent<UI_Pause>();
            break;
          }
        }
        if(!hasIt) {
          creator.createUI(transform, "UIPrefab/" + prefabName);
        }
      }
    }
  }

  public void Show(object param) {
    Init();
    MonoInstance<UI_Pause>.instance.Show(param);
  }

  public bool IsShowing() {
    if(MonoInstance<UI_Pause>.instance != null) {
      return MonoInstance<UI_Pause>.instance.IsShowing();
    }
    return false;
  }

  public void Hide(object param) {
    if(MonoInstance<UI_Pause>.instance != null) {
      MonoInstance<UI_Pause>.instance.Hide(param);
    }
    // When the creator is set to destroy, the panel is deactivated at once through
    // AnimationOutFinished instead of waiting for its exit animation. The UI is then destroyed.
    if(creator.willDestroy) {
      if(MonoInstance<UI_Pause>.instance != null) {
        MonoInstance<UI_Pause>.instance.AnimationOutFinished();
      }
      creator.destroyUI();
    }
    gameObject.active = true;
  }

  public void EnableButtons() {
    if(MonoInstance<UI_Pause>.instance != null) {
      MonoInstance<UI_Pause>.instance.EnableButtons();
    }
  }

  public void DisableButtons() {
    if(MonoInstance<UI_Pause>.instance != null) {
      MonoInstance<UI_Pause>.instance.DisableButtons();
    }
  }

  public void UpdateState() {
    if(MonoInstance<UI_Pause>.instance != null) {
      MonoInstance<UI_Pause>.instance.UpdateState();
    }
  }
}
