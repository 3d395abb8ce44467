/*
 * Lazily provides the UI_MissionRelate panel. Init activates this holder object. If no
 * UI_MissionRelate singleton is registered, it adopts a child whose name equals the prefab name,
 * or else asks the UICreator to build one from the UIPrefab resource path. Show runs Init before
 * forwarding. Hide, the button calls and the retry and give-up calls forward only when the
 * singleton exists, so before the first Show they do nothing.
 */
using UnityEngine;

public class UI_MissionRelate_Creator : MonoBehaviour, UIBase {
  // 控制UI创建和销毁的接口实例
  public UICreator creator = new UICreator();
  // 预设路径
  private string prefabName = "UI_MissionRelate";

  private static object _lock = new object();

  /// <summary>
  /// The lock is on a static object, so Init calls from any instance of this class run one at a
  /// time. A child that is found is put straight into the singleton slot instead of being created
  /// again.
  /// </summary>
  public void Init() {
    lock(_lock) {
      // 创建UI，如果单例不存在
      gameObject.active = true;
      if(MonoInstance<UI_MissionRelate>.instance == null) {
        int childCount = transform.childCount;
        bool hasIt = false;
        for(int i = 0; i < childCount; i++) {
          if(transform.GetChild(i).name.Equals(prefabName)) {
            hasIt = true;
            MonoInstance<UI_MissionRelate>.instance = transform.GetChild(i).GetComponent<UI_MissionRelate>();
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
    MonoInstance<UI_MissionRelate>.instance.Show(param);
  }

  public void Hide(object param) {
    if(MonoInstance<UI_MissionRelate>.instance != null) {
      MonoInstance<UI_MissionRelate>.instance.Hide(param);
    }
    // Whether the panel is destroyed depends on the UICreator's willDestroy flag. When it is
    // false, the panel stays under this holder, and a later Init still finds the registered
    // singleton.
    if(creator.willDestroy) {
      creator.destroyUI();
    }
    gameObject.active = true;
  }

  public void EnableButtons() {
    if(MonoInstance<UI_MissionRelate>.instance != null) {
      MonoInstance<UI_MissionRelate>.instance.EnableButtons();
    }
  }

  public void DisableButtons() {
    if(MonoInstance<UI_MissionRelate>.instance != null) {
      MonoInstance<UI_MissionRelate>.instance.DisableButtons();
    }
  }

  public void RetryMission() {
    if(MonoInstance<UI_MissionRelate>.instance != null) {
      MonoInstance<UI_MissionRelate>.instance.RetryMission();
    }
  }

  public void GiveUpMission() {
    if(MonoInstance<UI_MissionRelate>.instance != null) {
      MonoInstance<UI_MissionRelate>.instance.GiveUpMission();
    }
  }
}
